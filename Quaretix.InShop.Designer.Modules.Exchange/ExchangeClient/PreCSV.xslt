<?xml version="1.0" encoding="utf-8"?>
<!-- The CSV export's first pass of an object (017 ConvertToCSVAction.WritePreXsl): <innertext/> becomes the row
     of one exported record (<DATA><NODE UniqueID="..."><PROPERTY>...), its ticked properties as elements. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" />
  <xsl:template match="/">
    <ROWS>
      <xsl:for-each select="/*/*">
        <innertext/>
      </xsl:for-each>
    </ROWS>
  </xsl:template>
</xsl:stylesheet>
