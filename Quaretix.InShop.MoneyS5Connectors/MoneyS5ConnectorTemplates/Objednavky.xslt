<?xml version="1.0" encoding="utf-8"?>
<!-- Řádek pohledu S5JET_SCS5_ViewObjednavky do stavu objednávky obchodu. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="no" />
  <xsl:template match="Table">
    <xsl:variable name="c" select="Columns/Column" />
    <ORDER UniqueID="{ext:TranslateExternalID($c[@Name='ID']/@Value, 'Orders')}">
      <DOCUMENTNUMBER><xsl:value-of select="$c[@Name='CisloObjednavky']/@Value" /></DOCUMENTNUMBER>
      <ORDERSTATE><xsl:value-of select="ext:TranslateExternalOrderState($c[@Name='Stav']/@Value)" /></ORDERSTATE>
    </ORDER>
  </xsl:template>
</xsl:stylesheet>
