<?xml version="1.0" encoding="utf-8"?>
<!-- The CSV rules (included by ToCSV_General.xslt; ConvertToCSVAction puts the user's separators in place of
     SEP_VALUE, QUOTE_VALUE and LE_VALUE): a value between the text qualifiers, a qualifier inside it doubled. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:variable name="separator"><xsl:text>SEP_VALUE</xsl:text></xsl:variable>
  <xsl:variable name="quote">QUOTE_VALUE</xsl:variable>
  <xsl:variable name="labels">LE_VALUE</xsl:variable>
  <xsl:template name="value">
    <xsl:param name="text" />
    <xsl:value-of select="$quote" />
    <xsl:call-template name="doubled">
      <xsl:with-param name="text" select="$text" />
    </xsl:call-template>
    <xsl:value-of select="$quote" />
  </xsl:template>
  <xsl:template name="doubled">
    <xsl:param name="text" />
    <xsl:choose>
      <xsl:when test="$quote != '' and contains($text, $quote)">
        <xsl:value-of select="concat(substring-before($text, $quote), $quote, $quote)" />
        <xsl:call-template name="doubled">
          <xsl:with-param name="text" select="substring-after($text, $quote)" />
        </xsl:call-template>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="$text" />
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
