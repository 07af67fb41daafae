<?xml version="1.0" encoding="utf-8"?>
<!-- Žádost o adresář (entita ImportCustomer), v režimu změn jen adresy změněné od posledního importu. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd"
  xmlns:lAdb="http://www.stormware.cz/schema/version_2/list_addBook.xsd"
  xmlns:ftr="http://www.stormware.cz/schema/version_2/filter.xsd"
  exclude-result-prefixes="ext">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <dat:dataPack id="CustomerImportRequestTemplate" ico="{ext:GetIco()}" application="InShop" version="2.0" note="Adresář">
      <dat:dataPackItem id="Customer" version="2.0">
        <lAdb:listAddressBookRequest version="2.0" addressBookVersion="2.0">
          <lAdb:requestAddressBook>
            <ftr:filter>
              <xsl:if test="ext:IsChangeExchangeMode()">
                <ftr:lastChanges><xsl:value-of select="ext:LastImportExchange('ImportCustomer')" /></ftr:lastChanges>
              </xsl:if>
            </ftr:filter>
          </lAdb:requestAddressBook>
        </lAdb:listAddressBookRequest>
      </dat:dataPackItem>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
