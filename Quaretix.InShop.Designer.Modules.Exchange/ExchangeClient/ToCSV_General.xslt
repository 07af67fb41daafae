<?xml version="1.0" encoding="utf-8"?>
<!-- The CSV export's second pass (017 ConvertToCSVAction.ConvertFiles): the rows of the first pass
     (<ROWS><ROW UniqueID="..."><COLUMN>value</COLUMN>...) as lines of the ticked columns, the record's UniqueID
     first; a line of the column names first when the user asked for it (CSVrules.xslt). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="CSVrules.xslt" />
  <xsl:output method="text" />
  <xsl:template match="/">
    <xsl:if test="$labels = '1'">
      <xsl:for-each select="/*/*[1]/@UniqueID | /*/*[1]/*">
        <xsl:if test="position() != 1"><xsl:value-of select="$separator" /></xsl:if>
        <xsl:call-template name="value">
          <xsl:with-param name="text" select="name()" />
        </xsl:call-template>
      </xsl:for-each>
      <xsl:text>&#13;&#10;</xsl:text>
    </xsl:if>
    <xsl:for-each select="/*/*">
      <xsl:for-each select="@UniqueID | *">
        <xsl:if test="position() != 1"><xsl:value-of select="$separator" /></xsl:if>
        <xsl:call-template name="value">
          <xsl:with-param name="text" select="." />
        </xsl:call-template>
      </xsl:for-each>
      <xsl:text>&#13;&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
