<?xml version="1.0" encoding="utf-8"?>
<!-- Stav skladu zásob, které už mají produkt v InShopu (Store.xml). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lStk="http://www.stormware.cz/schema/version_2/list_stock.xsd"
  xmlns:stk="http://www.stormware.cz/schema/version_2/stock.xsd"
  exclude-result-prefixes="ext rsp lStk stk">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <PRODUCTLIST Mode="{ext:GetProductModeAsXmlModeValue()}">
      <xsl:for-each select="rsp:responsePack/rsp:responsePackItem/lStk:listStock/lStk:stock/stk:stockHeader[ext:ExistsExternalID(string(stk:id))]">
        <PRODUCT UniqueID="{ext:TranslateExternalID(string(stk:id))}" EXTERNALID="{stk:id}">
          <AMOUNTINSTORE><xsl:value-of select="ext:GetComputedCount(sum(stk:count), sum(stk:countReceivedOrders), sum(stk:reservation))" /></AMOUNTINSTORE>
        </PRODUCT>
      </xsl:for-each>
    </PRODUCTLIST>
  </xsl:template>
</xsl:stylesheet>
