<?xml version="1.0" encoding="utf-8"?>
<!-- Zásoby z Money S3 (Zasoby.xml) do katalogu obchodu: jedna položka zboží na zásobu skladu. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/">
    <DATA Mode="{ext:GetProductModeAsXmlModeValue()}">
      <xsl:for-each select="MoneyData/SeznamZasoba/Zasoba">
        <xsl:variable name="id" select="ext:CreateProductInShopID(KmKarta/GUID, Sklad/GUID)" />
        <PRODUCT UniqueID="{$id}">
          <CATALOGUENUMBER><xsl:value-of select="KmKarta/Katalog" /></CATALOGUENUMBER>
          <NAME><xsl:value-of select="KmKarta/Popis" /></NAME>
          <DESCRIPTION><xsl:value-of select="KmKarta/Poznamka" /></DESCRIPTION>
          <PRICE><xsl:value-of select="PC/Cena" /></PRICE>
          <VATRATE UniqueID="{ext:TranslateExternalRateType(ext:ComputeVatRateIfNotExists(PC/SazbaDPH, PC/Cena, PC/CenaSDPH))}" />
          <AMOUNTINSTORE>
            <xsl:choose>
              <xsl:when test="ext:UseRealStateStockStage()">
                <xsl:value-of select="ext:CalculateStockStage(StavZasoby/Zasoba, StavZasoby/Objednano, StavZasoby/Rezervace)" />
              </xsl:when>
              <xsl:otherwise><xsl:value-of select="StavZasoby/Zasoba" /></xsl:otherwise>
            </xsl:choose>
          </AMOUNTINSTORE>
          <xsl:if test="ext:ImportWithFiles()">
            <PICTURE><xsl:value-of select="ext:GetPicture(KmKarta/Katalog, $id)" /></PICTURE>
            <THUMBNAIL><xsl:value-of select="ext:GetThumb(KmKarta/Katalog, $id)" /></THUMBNAIL>
          </xsl:if>
        </PRODUCT>
      </xsl:for-each>
    </DATA>
  </xsl:template>
</xsl:stylesheet>
