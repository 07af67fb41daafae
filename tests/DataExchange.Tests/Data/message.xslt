<?xml version="1.0" encoding="utf-8"?>
<!-- a price list that reports its currency with xsl:message -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:param name="currency" />
  <xsl:template match="/PRODUCTS">
    <xsl:message>Ceník v <xsl:value-of select="$currency" /></xsl:message>
    <CENIK />
  </xsl:template>
</xsl:stylesheet>
