<?xml version="1.0" encoding="utf-8"?>
<!-- Přijaté objednávky Money S3 (Objednavky.xml) zpět do obchodu: stav objednávek, které z obchodu
     přišly (číslo dokladu je jejich externí ID). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/">
    <DATA Mode="{ext:GetModeAsXmlModeValue()}" ImportType="importdisabled">
      <xsl:for-each select="MoneyData/SeznamObjPrij/ObjPrij[ext:ExistsExternalID(Doklad, 'Orders')]">
        <ORDER UniqueID="{ext:TranslateExternalID(Doklad, 'Orders')}">
          <ORDERNUMBER><xsl:value-of select="Doklad" /></ORDERNUMBER>
          <xsl:if test="Vyrizeno = '1'"><ORDERSTATE>8</ORDERSTATE></xsl:if>
        </ORDER>
      </xsl:for-each>
    </DATA>
  </xsl:template>
</xsl:stylesheet>
