<?xml version="1.0" encoding="utf-8"?>
<!-- DataExchange's export for the accounting system (ExchangeStep_LocalToCSV_Joined): the customers downloaded
     from the shop (ACCOUNTS.xml, the table of import_customers_cfg.xml) as customers.txt, a line of column names,
     then a line a customer; fields separated by ';', each in quotes (a quote inside doubled). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" />

  <xsl:template match="/DATA">
    <xsl:text>UniqueID;Username;Note;SendNews&#13;&#10;</xsl:text>
    <xsl:for-each select="ACCOUNTS">
      <xsl:call-template name="field"><xsl:with-param name="value" select="@UniqueID" /></xsl:call-template>
      <xsl:text>;</xsl:text>
      <xsl:call-template name="field"><xsl:with-param name="value" select="USERNAME" /></xsl:call-template>
      <xsl:text>;</xsl:text>
      <xsl:call-template name="field"><xsl:with-param name="value" select="NOTE" /></xsl:call-template>
      <xsl:text>;</xsl:text>
      <xsl:call-template name="field"><xsl:with-param name="value" select="SENDNEWS" /></xsl:call-template>
      <xsl:text>&#13;&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>

  <xsl:template name="field">
    <xsl:param name="value" />
    <xsl:text>"</xsl:text>
    <xsl:call-template name="quotes"><xsl:with-param name="text" select="string($value)" /></xsl:call-template>
    <xsl:text>"</xsl:text>
  </xsl:template>

  <xsl:template name="quotes">
    <xsl:param name="text" />
    <xsl:choose>
      <xsl:when test="contains($text, '&quot;')">
        <xsl:value-of select="substring-before($text, '&quot;')" />
        <xsl:text>""</xsl:text>
        <xsl:call-template name="quotes"><xsl:with-param name="text" select="substring-after($text, '&quot;')" /></xsl:call-template>
      </xsl:when>
      <xsl:otherwise><xsl:value-of select="$text" /></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
