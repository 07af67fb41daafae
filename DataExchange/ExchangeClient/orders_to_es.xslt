<?xml version="1.0" encoding="utf-8"?>
<!-- DataExchange's export for the accounting system (ExchangeStep_LocalToCSV_Joined): the orders downloaded
     from the shop (ORDERS.xml, the table of import_orders_cfg.xml) as orders.txt, a line of column names,
     then a line an order; fields separated by ';', each in quotes (a quote inside doubled). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" />

  <xsl:template match="/DATA">
    <xsl:text>UniqueID;DocumentNumber;Comment;OrderState&#13;&#10;</xsl:text>
    <xsl:for-each select="ORDERS">
      <xsl:call-template name="field"><xsl:with-param name="value" select="@UniqueID" /></xsl:call-template>
      <xsl:text>;</xsl:text>
      <xsl:call-template name="field"><xsl:with-param name="value" select="DOCUMENTNUMBER" /></xsl:call-template>
      <xsl:text>;</xsl:text>
      <xsl:call-template name="field"><xsl:with-param name="value" select="COMMENT" /></xsl:call-template>
      <xsl:text>;</xsl:text>
      <xsl:call-template name="field"><xsl:with-param name="value" select="ORDERSTATE" /></xsl:call-template>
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
