<?xml version="1.0" encoding="utf-8"?>
<!-- Konverze: odběratel e-shopu s přihlašovacím jménem (e-mailem), podle něhož se páruje se zákazníkem obchodu. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="no" />
  <xsl:template match="Table">
    <xsl:variable name="c" select="Columns/Column" />
    <CUSTOMER UniqueID="{ext:GetAsInShopGUID($c[@Name='ID']/@Value)}" ExternalUniqueID="{$c[@Name='ID']/@Value}">
      <USERNAME><xsl:value-of select="$c[@Name='Email']/@Value" /></USERNAME>
    </CUSTOMER>
  </xsl:template>
</xsl:stylesheet>
