<?xml version="1.0" encoding="utf-8"?>
<!-- Stav objednávek přenesených z InShopu do Pohody (OrderState.xml): jen objednávky se známou vazbou. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lst="http://www.stormware.cz/schema/version_2/list.xsd"
  xmlns:ord="http://www.stormware.cz/schema/version_2/order.xsd"
  exclude-result-prefixes="ext rsp lst ord">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <ORDERLIST Mode="{ext:GetModeAsXmlModeValue()}">
      <xsl:for-each select="rsp:responsePack/rsp:responsePackItem/lst:listOrder/lst:order/ord:orderHeader[ext:ExistsExternalID(string(ord:id))]">
        <ORDER ID="{ext:TranslateExternalID(string(ord:id))}" EXTERNALID="{ord:id}">
          <NUMBER><xsl:value-of select="ord:numberOrder" /></NUMBER>
          <EXECUTED><xsl:value-of select="ord:isExecuted = 'true'" /></EXECUTED>
        </ORDER>
      </xsl:for-each>
    </ORDERLIST>
  </xsl:template>
</xsl:stylesheet>
