<?xml version="1.0" encoding="utf-8"?>
<!-- The CSV export's first pass of a collection property (017 ConvertToCSVAction.WriteCollectionProperty):
     <innertext/> becomes the templates that write a row per item of the collection <path/>. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" />
  <xsl:template match="/">
    <ROWS>
      <xsl:apply-templates select="/*/*" />
    </ROWS>
  </xsl:template>
  <innertext/>
</xsl:stylesheet>
