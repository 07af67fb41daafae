<?xml version="1.0" encoding="utf-8"?>
<!-- Product feed of Zbozi.cz: paid clicks (TOLLFREE 1: not paid), showing on Firmy.cz and the maximal price of a click
     as the Zbozi.cz settings choose them. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/DATA">
    <SHOP>
      <xsl:for-each select="SELECTEDPRODUCT">
        <SHOPITEM>
          <ITEM_ID><xsl:value-of select="PRODUCT/CATALOGUENUMBER" /></ITEM_ID>
          <PRODUCT><xsl:value-of select="FEEDNAME" /></PRODUCT>
          <DESCRIPTION><xsl:value-of select="FEEDDESCRIPTION" /></DESCRIPTION>
          <PRICE_VAT><xsl:value-of select="ROUNDEDCUSTOMERPRICEWITHVAT" /></PRICE_VAT>
          <DELIVERY_DATE><xsl:value-of select="FEEDDELIVERYTIME" /></DELIVERY_DATE>
          <CATEGORYTEXT><xsl:value-of select="FEEDFULLCATEGORYTEXT" /></CATEGORYTEXT>
          <xsl:if test="ZBOZICZTOLLFREE != ''"><TOLLFREE><xsl:value-of select="ZBOZICZTOLLFREE" /></TOLLFREE></xsl:if>
          <xsl:if test="ZBOZICZFIRMYCZ != ''"><FIRMY_CZ><xsl:value-of select="ZBOZICZFIRMYCZ" /></FIRMY_CZ></xsl:if>
          <xsl:if test="ZBOZICZMAXCPC != ''"><MAX_CPC><xsl:value-of select="ZBOZICZMAXCPC" /></MAX_CPC></xsl:if>
        </SHOPITEM>
      </xsl:for-each>
    </SHOP>
  </xsl:template>
</xsl:stylesheet>
