<?xml version="1.0" encoding="utf-8"?>
<!-- Konverze: zásoby Money S3 k párování se zbožím obchodu (katalogové číslo, ID karty a skladu). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/">
    <records>
      <xsl:for-each select="MoneyData/SeznamZasoba/Zasoba">
        <record type="product" externalID="{ext:CreateProductMoneyID(KmKarta/GUID, Sklad/GUID)}" catalogueNumber="{KmKarta/Katalog}" ides="{ext:GetProductIDES(KmKarta/Cislo, Sklad/Cislo)}" />
      </xsl:for-each>
    </records>
  </xsl:template>
</xsl:stylesheet>
