<?xml version="1.0" encoding="utf-8"?>
<!-- Úplné propojení objednávek: položky přijatých objednávek Pohody (OrderedProduct.xml). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lst="http://www.stormware.cz/schema/version_2/list.xsd"
  xmlns:ord="http://www.stormware.cz/schema/version_2/order.xsd"
  xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="ext rsp lst ord typ">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <ORDEREDPRODUCTLIST Mode="{ext:GetModeAsXmlModeValue()}">
      <xsl:for-each select="rsp:responsePack/rsp:responsePackItem/lst:listOrder/lst:order">
        <xsl:variable name="order" select="ext:TranslateExternalID(string(ord:orderHeader/ord:id))" />
        <xsl:for-each select="ord:orderDetail/ord:orderItem">
          <ORDEREDPRODUCT ORDERID="{$order}" POSITION="{position()}">
            <CATALOGUENUMBER><xsl:value-of select="ord:stockItem/typ:stockItem/typ:ids" /></CATALOGUENUMBER>
            <NAME><xsl:value-of select="ord:text" /></NAME>
            <COUNT><xsl:value-of select="ord:quantity" /></COUNT>
            <PRICE><xsl:value-of select="ord:homeCurrency/typ:unitPrice" /></PRICE>
            <VATRATE><xsl:value-of select="ord:rateVAT" /></VATRATE>
          </ORDEREDPRODUCT>
        </xsl:for-each>
      </xsl:for-each>
    </ORDEREDPRODUCTLIST>
  </xsl:template>
</xsl:stylesheet>
