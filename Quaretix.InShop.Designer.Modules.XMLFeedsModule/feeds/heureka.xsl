<?xml version="1.0" encoding="utf-8"?>
<!-- Product feed of Heureka.cz: the maximal price of a click and the video as the Heureka.cz settings choose them. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/DATA">
    <SHOP>
      <xsl:for-each select="SELECTEDPRODUCT">
        <SHOPITEM>
          <ITEM_ID><xsl:value-of select="PRODUCT/CATALOGUENUMBER" /></ITEM_ID>
          <PRODUCTNAME><xsl:value-of select="FEEDNAME" /></PRODUCTNAME>
          <DESCRIPTION><xsl:value-of select="FEEDDESCRIPTION" /></DESCRIPTION>
          <PRICE_VAT><xsl:value-of select="ROUNDEDCUSTOMERPRICEWITHVAT" /></PRICE_VAT>
          <DELIVERY_DATE><xsl:value-of select="FEEDDELIVERYTIME" /></DELIVERY_DATE>
          <CATEGORYTEXT><xsl:value-of select="FEEDFULLCATEGORYTEXT" /></CATEGORYTEXT>
          <xsl:if test="HEUREKAMAXCPC != ''"><HEUREKA_CPC><xsl:value-of select="HEUREKAMAXCPC" /></HEUREKA_CPC></xsl:if>
          <xsl:if test="HEUREKAVIDEOURL != ''"><VIDEO_URL><xsl:value-of select="HEUREKAVIDEOURL" /></VIDEO_URL></xsl:if>
        </SHOPITEM>
      </xsl:for-each>
    </SHOP>
  </xsl:template>
</xsl:stylesheet>
