<?xml version="1.0" encoding="utf-8"?>
<!-- Zákazníci InShopu (Customer.xml, adresy v subjektu zákazníka) jako datový balíček adres pro Pohodu. Položka balíčku nese
     InShop ID zákazníka, podle kterého se odpověď Pohody páruje se záznamem přenosu; zákazník
     s vazbou se v adresáři mění, ostatní se přidávají. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd"
  xmlns:adb="http://www.stormware.cz/schema/version_2/addressbook.xsd"
  xmlns:ftr="http://www.stormware.cz/schema/version_2/filter.xsd"
  xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="ext">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <dat:dataPack id="CustomerExportRequest" ico="{ext:GetIco()}" application="InShop" version="2.0" note="Export zákazníků">
      <xsl:for-each select="DATA/Customer[ext:IsAllowCustomer(string(@UniqueID))]">
        <xsl:variable name="address" select="ext:GetAddressFromTo(SUBJECTOBJECT/CONTACTADDRESSOBJECT, SUBJECTOBJECT/INVOICEADDRESSOBJECT[normalize-space(.)])" />
        <xsl:if test="string(ext:CreateTransferRecord(string(@UniqueID), '', string(USERNAME)))">
          <dat:dataPackItem id="{@UniqueID}" version="2.0">
            <adb:addressbook version="2.0">
              <xsl:if test="ext:ExistsExternalIDForInshopID(string(@UniqueID))">
                <adb:actionType>
                  <adb:update>
                    <ftr:filter><ftr:id><xsl:value-of select="ext:TranslateInShopID(string(@UniqueID))" /></ftr:id></ftr:filter>
                  </adb:update>
                </adb:actionType>
              </xsl:if>
              <adb:addressbookHeader>
                <adb:identity>
                  <typ:address>
                    <typ:company><xsl:value-of select="ext:GetSafeCompanyName(string($address/FIRMNAME), string($address/SURNAME))" /></typ:company>
                    <typ:name><xsl:value-of select="ext:GetSafeCustomerName(string($address/FIRSTNAME), string($address/SURNAME))" /></typ:name>
                    <typ:city><xsl:value-of select="$address/CITY" /></typ:city>
                    <typ:street><xsl:value-of select="normalize-space(concat($address/STREET, ' ', $address/STREETNO))" /></typ:street>
                    <typ:zip><xsl:value-of select="$address/ZIPCODE" /></typ:zip>
                    <typ:ico><xsl:value-of select="$address/COMPANYID" /></typ:ico>
                    <typ:dic><xsl:value-of select="$address/TAXID" /></typ:dic>
                  </typ:address>
                </adb:identity>
                <adb:phone><xsl:value-of select="$address/PHONE" /></adb:phone>
                <adb:mobil><xsl:value-of select="$address/CELLPHONE" /></adb:mobil>
                <adb:email><xsl:value-of select="$address/EMAIL" /></adb:email>
              </adb:addressbookHeader>
            </adb:addressbook>
          </dat:dataPackItem>
        </xsl:if>
      </xsl:for-each>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
