<?xml version="1.0" encoding="utf-8"?>
<!-- Konverze: artikl e-shopu s katalogovým číslem, podle něhož se páruje se zbožím obchodu. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="no" />
  <xsl:template match="Table">
    <xsl:variable name="c" select="Columns/Column" />
    <PRODUCT UniqueID="{ext:GetAsInShopGUID($c[@Name='ID']/@Value)}" ExternalUniqueID="{$c[@Name='ID']/@Value}">
      <CATALOGUENUMBER><xsl:value-of select="$c[@Name='Kod']/@Value" /></CATALOGUENUMBER>
    </PRODUCT>
  </xsl:template>
</xsl:stylesheet>
