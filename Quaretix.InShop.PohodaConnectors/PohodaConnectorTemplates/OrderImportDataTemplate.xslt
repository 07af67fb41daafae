<?xml version="1.0" encoding="utf-8"?>
<!-- Stav objednávek přenesených z InShopu do Pohody (OrderState.xml): jen objednávky se známou vazbou,
     vyřízená objednávka Pohody je v obchodě vyřízená. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lst="http://www.stormware.cz/schema/version_2/list.xsd"
  xmlns:ord="http://www.stormware.cz/schema/version_2/order.xsd"
  exclude-result-prefixes="ext rsp lst ord">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <DATA Mode="{ext:GetModeAsXmlModeValue()}" ImportType="importdisabled">
      <xsl:for-each select="rsp:responsePack/rsp:responsePackItem/lst:listOrder/lst:order/ord:orderHeader[ext:ExistsExternalID(string(ord:id))]">
        <ORDER UniqueID="{ext:TranslateExternalID(string(ord:id))}">
          <xsl:if test="ord:isExecuted = 'true'"><ORDERSTATE>8</ORDERSTATE></xsl:if>
        </ORDER>
      </xsl:for-each>
    </DATA>
  </xsl:template>
</xsl:stylesheet>
