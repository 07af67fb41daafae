<?xml version="1.0" encoding="utf-8"?>
<!-- Seznam objednávek e-shopu z pohledu S5JET_SCS5_ViewObjednavky. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="no" />
  <xsl:template match="Table">
    <LIST>
      <xsl:for-each select="Columns/Column">
        <ORDER UniqueID="{ext:TranslateExternalID(@Value, 'Orders')}" />
      </xsl:for-each>
    </LIST>
  </xsl:template>
</xsl:stylesheet>
