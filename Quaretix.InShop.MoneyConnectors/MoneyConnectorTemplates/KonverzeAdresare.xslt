<?xml version="1.0" encoding="utf-8"?>
<!-- Konverze: firmy adresáře Money S3 k párování se zákazníky obchodu. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/">
    <records>
      <xsl:for-each select="MoneyData/SeznamFirem/Firma">
        <record type="customer" externalID="{GUID}" ic="{ICO}" dic="{DIC}" email="{EMail}" userName="{EMail}" />
      </xsl:for-each>
    </records>
  </xsl:template>
</xsl:stylesheet>
