<?xml version="1.0" encoding="utf-8"?>
<!-- Žádost o přijaté objednávky (entita ImportOrder), v režimu změn jen objednávky změněné od posledního importu. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd"
  xmlns:lst="http://www.stormware.cz/schema/version_2/list.xsd"
  xmlns:ftr="http://www.stormware.cz/schema/version_2/filter.xsd"
  exclude-result-prefixes="ext">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <dat:dataPack id="OrderImportRequestTemplate" ico="{ext:GetIco()}" application="InShop" version="2.0" note="Přijaté objednávky">
      <dat:dataPackItem id="Order" version="2.0">
        <lst:listOrderRequest version="2.0" orderType="receivedOrder" orderVersion="2.0">
          <lst:requestOrder>
            <ftr:filter>
              <xsl:if test="ext:IsChangeExchangeMode()">
                <ftr:lastChanges><xsl:value-of select="ext:LastImportExchange('ImportOrder')" /></ftr:lastChanges>
              </xsl:if>
            </ftr:filter>
          </lst:requestOrder>
        </lst:listOrderRequest>
      </dat:dataPackItem>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
