<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <EXCHANGE Mode="{ext:GetProductModeAsXmlModeValue()}" Currency="{ext:GetExternalHomeCurrency()}">
      <xsl:for-each select="export/item">
        <PRODUCT ID="{ext:TranslateExternalID(@code)}" EXTERNALID="{@code}" PAYMENT="{ext:TranslateExternalPaymentType(@pay)}">
          <xsl:value-of select="name" />
        </PRODUCT>
      </xsl:for-each>
    </EXCHANGE>
  </xsl:template>
</xsl:stylesheet>
