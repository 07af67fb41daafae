<?xml version="1.0" encoding="utf-8"?>
<!-- Zásoby Pohody jako produkty InShopu (Product.xml). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lStk="http://www.stormware.cz/schema/version_2/list_stock.xsd"
  xmlns:stk="http://www.stormware.cz/schema/version_2/stock.xsd"
  xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="ext rsp lStk stk typ">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <PRODUCTLIST Mode="{ext:GetProductModeAsXmlModeValue()}">
      <xsl:apply-templates select="rsp:responsePack/rsp:responsePackItem/lStk:listStock/lStk:stock/stk:stockHeader" />
    </PRODUCTLIST>
  </xsl:template>
  <xsl:template match="stk:stockHeader">
    <PRODUCT UniqueID="{ext:TranslateExternalID(string(stk:id))}" EXTERNALID="{stk:id}">
      <CATALOGUENUMBER>
        <xsl:choose>
          <xsl:when test="ext:CatalogueNumberFrom() = 1"><xsl:value-of select="stk:EAN" /></xsl:when>
          <xsl:when test="ext:CatalogueNumberFrom() = 2"><xsl:value-of select="stk:PLU" /></xsl:when>
          <xsl:otherwise><xsl:value-of select="stk:code" /></xsl:otherwise>
        </xsl:choose>
      </CATALOGUENUMBER>
      <NAME><xsl:value-of select="ext:GetNameFrom(string(stk:name), string(stk:nameComplement), string(stk:shortName))" /></NAME>
      <DESCRIPTION><xsl:value-of select="ext:GetDescriptionFrom(string(stk:description), string(stk:description2), string(stk:note))" /></DESCRIPTION>
      <ENHANCEDDESCRIPTION><xsl:value-of select="ext:GetEnhancedDescriptionFrom(string(stk:description), string(stk:description2), string(stk:note))" /></ENHANCEDDESCRIPTION>
      <MEASUREMENTUNIT><xsl:value-of select="stk:unit" /></MEASUREMENTUNIT>
      <!-- prodejní cena jako koncová cena obchodu, s DPH nebo bez ní podle payVAT; druhou obchod dopočte sazbou DPH -->
      <xsl:choose>
        <xsl:when test="ext:WithVat(string(stk:sellingPrice/@payVAT))"><ENDPRICEVALUEWITHVAT><xsl:value-of select="stk:sellingPrice" /></ENDPRICEVALUEWITHVAT></xsl:when>
        <xsl:otherwise><ENDPRICEVALUE><xsl:value-of select="stk:sellingPrice" /></ENDPRICEVALUE></xsl:otherwise>
      </xsl:choose>
      <VATRATE UniqueID="{ext:TranslateExternalRateType(string(stk:sellingRateVAT))}" />
      <AMOUNTINSTORE><xsl:value-of select="ext:GetComputedCount(sum(stk:count), sum(stk:countReceivedOrders), sum(stk:reservation))" /></AMOUNTINSTORE>
      <HIDDEN><xsl:value-of select="stk:isInternet != 'true'" /></HIDDEN>
      <xsl:if test="ext:GetUseStorageTreeAsLevels() and string(stk:storage/typ:ids)">
        <PRODUCTLEVELS><LEVEL UniqueID="{ext:TranslateExternalID(string(ext:GetLevels(string(stk:storage/typ:ids))[last()]/@id), 'Levels')}" /></PRODUCTLEVELS>
      </xsl:if>
    </PRODUCT>
  </xsl:template>
</xsl:stylesheet>
