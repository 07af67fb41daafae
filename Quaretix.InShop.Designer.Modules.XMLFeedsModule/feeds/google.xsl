<?xml version="1.0" encoding="utf-8"?>
<!-- Product feed of Google shopping (RSS 2.0): the AdWords use, grouping and labels as the Google settings choose them. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:g="http://base.google.com/ns/1.0">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/DATA">
    <rss version="2.0">
      <channel>
        <title><xsl:value-of select="SHOP/ID" /></title>
        <xsl:for-each select="SELECTEDPRODUCT">
          <item>
            <g:id><xsl:value-of select="PRODUCT/CATALOGUENUMBER" /></g:id>
            <title><xsl:value-of select="FEEDNAME" /></title>
            <description><xsl:value-of select="FEEDDESCRIPTION" /></description>
            <g:price><xsl:value-of select="concat(ROUNDEDCUSTOMERPRICEWITHVAT, ' ', /DATA/SHOP/CURRENCY)" /></g:price>
            <g:product_type><xsl:value-of select="FEEDFULLCATEGORYTEXT" /></g:product_type>
            <xsl:if test="GOOGLEADWORDSENABLED != ''"><g:adwords_publish><xsl:value-of select="GOOGLEADWORDSENABLED = '1'" /></g:adwords_publish></xsl:if>
            <xsl:if test="GOOGLEADWORDSGROUPING != ''"><g:adwords_grouping><xsl:value-of select="GOOGLEADWORDSGROUPING" /></g:adwords_grouping></xsl:if>
            <xsl:if test="GOOGLEADWORDSLABELS != ''"><g:adwords_labels><xsl:value-of select="GOOGLEADWORDSLABELS" /></g:adwords_labels></xsl:if>
          </item>
        </xsl:for-each>
      </channel>
    </rss>
  </xsl:template>
</xsl:stylesheet>
