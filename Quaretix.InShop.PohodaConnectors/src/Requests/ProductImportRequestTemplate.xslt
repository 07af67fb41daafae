<?xml version="1.0" encoding="utf-8"?>
<!-- Žádost o seznam zásob (entita ImportProduct). Zásoby se vybírají podle nastavení
     ProductImportRequestType/Value, v režimu změn jen zásoby změněné od posledního importu. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd"
  xmlns:lStk="http://www.stormware.cz/schema/version_2/list_stock.xsd"
  xmlns:ftr="http://www.stormware.cz/schema/version_2/filter.xsd"
  xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="ext">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <xsl:variable name="type" select="ext:GetProductImportRequestType()" />
    <xsl:variable name="value" select="ext:GetProductImportRequestValue()" />
    <dat:dataPack id="ProductImportRequestTemplate" ico="{ext:GetIco()}" application="InShop" version="2.0" note="Seznam zásob">
      <dat:dataPackItem id="Product" version="2.0">
        <lStk:listStockRequest version="2.0" stockVersion="2.0">
          <lStk:requestStock>
            <ftr:filter>
              <xsl:choose>
                <xsl:when test="$type = 'ByInternetFlag'"><ftr:internet>true</ftr:internet></xsl:when>
                <xsl:when test="$type = 'stockID_Eshop'"><ftr:id><xsl:value-of select="$value" /></ftr:id></xsl:when>
                <xsl:when test="$type = 'PLU'"><ftr:PLU><xsl:value-of select="$value" /></ftr:PLU></xsl:when>
                <xsl:when test="$type = 'stockStore'"><ftr:storage><typ:ids><xsl:value-of select="$value" /></typ:ids></ftr:storage></xsl:when>
              </xsl:choose>
              <xsl:if test="ext:IsChangeExchangeMode()">
                <ftr:lastChanges><xsl:value-of select="ext:LastImportExchange('ImportProduct')" /></ftr:lastChanges>
              </xsl:if>
            </ftr:filter>
          </lStk:requestStock>
        </lStk:listStockRequest>
      </dat:dataPackItem>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
