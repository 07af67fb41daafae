<?xml version="1.0" encoding="utf-8"?>
<!-- a price list for a feed: the products with the price in the currency of the parameter -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="windows-1250" indent="yes" />
  <xsl:param name="currency" />
  <xsl:template match="/PRODUCTS">
    <CENIK>
      <xsl:for-each select="PRODUCT">
        <POLOZKA kod="{@UniqueID}" cena="{PRICE} {$currency}"><xsl:value-of select="NAME" /></POLOZKA>
      </xsl:for-each>
    </CENIK>
  </xsl:template>
</xsl:stylesheet>
