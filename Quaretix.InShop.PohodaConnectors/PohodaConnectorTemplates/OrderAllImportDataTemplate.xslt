<?xml version="1.0" encoding="utf-8"?>
<!-- Úplné propojení objednávek: všechny přijaté objednávky Pohody jako objednávky InShopu (Order.xml). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lst="http://www.stormware.cz/schema/version_2/list.xsd"
  xmlns:ord="http://www.stormware.cz/schema/version_2/order.xsd"
  xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="ext rsp lst ord typ">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <ORDERLIST Mode="{ext:GetModeAsXmlModeValue()}">
      <xsl:for-each select="rsp:responsePack/rsp:responsePackItem/lst:listOrder/lst:order/ord:orderHeader">
        <ORDER ID="{ext:TranslateExternalID(string(ord:id))}" EXTERNALID="{ord:id}">
          <NUMBER><xsl:value-of select="ord:numberOrder" /></NUMBER>
          <DATECREATED><xsl:value-of select="ord:date" /></DATECREATED>
          <xsl:if test="string(ord:partnerIdentity/typ:id)">
            <CUSTOMERID><xsl:value-of select="ext:TranslateExternalID(string(ord:partnerIdentity/typ:id), 'Customers')" /></CUSTOMERID>
          </xsl:if>
          <PAYMENTNAME><xsl:value-of select="ord:paymentType/typ:ids" /></PAYMENTNAME>
          <COMMENT><xsl:value-of select="ord:note" /></COMMENT>
          <EXECUTED><xsl:value-of select="ord:isExecuted = 'true'" /></EXECUTED>
        </ORDER>
      </xsl:for-each>
    </ORDERLIST>
  </xsl:template>
</xsl:stylesheet>
