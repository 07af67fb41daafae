<?xml version="1.0" encoding="utf-8"?>
<!-- Availability feed: the stock of each product and when an order made now is delivered (orders up to 12:00 are
     processed the same work day, the carrier picks up at 14:00 after the product's delivery time in work days). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="urn:custFuncts" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/DATA">
    <item_list>
      <xsl:for-each select="FEEDPRODUCT[CATALOGUENUMBER != '']">
        <item id="{CATALOGUENUMBER}">
          <stock_quantity>
            <xsl:choose>
              <xsl:when test="AMOUNTINSTORE != ''"><xsl:value-of select="floor(AMOUNTINSTORE)" /></xsl:when>
              <xsl:otherwise>0</xsl:otherwise>
            </xsl:choose>
          </stock_quantity>
          <xsl:variable name="days">
            <xsl:choose>
              <xsl:when test="DELIVERYTIME != ''"><xsl:value-of select="DELIVERYTIME" /></xsl:when>
              <xsl:otherwise>0</xsl:otherwise>
            </xsl:choose>
          </xsl:variable>
          <delivery_time orderDeadline="{ext:GetorderingDay(12, 'yyyy-MM-dd HH:mm')}">
            <xsl:value-of select="ext:AddWorkDaysToProcessingDay(12, number($days), 14, 0, 'yyyy-MM-dd HH:mm')" />
          </delivery_time>
        </item>
      </xsl:for-each>
    </item_list>
  </xsl:template>
</xsl:stylesheet>
