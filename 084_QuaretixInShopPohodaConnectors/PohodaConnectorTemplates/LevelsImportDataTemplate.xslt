<?xml version="1.0" encoding="utf-8"?>
<!-- Úrovně katalogu ze stromu kategorií internetového obchodu (Levels.xml). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lCtg="http://www.stormware.cz/schema/version_2/list_category.xsd"
  xmlns:ctg="http://www.stormware.cz/schema/version_2/category.xsd"
  exclude-result-prefixes="ext rsp lCtg ctg">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <LEVELLIST Mode="{ext:GetProductModeAsXmlModeValue()}">
      <xsl:apply-templates select="rsp:responsePack/rsp:responsePackItem/lCtg:listCategory/ctg:category">
        <xsl:with-param name="parent" select="ext:GetNewLevelParentLevel()" />
      </xsl:apply-templates>
    </LEVELLIST>
  </xsl:template>
  <xsl:template match="ctg:category">
    <xsl:param name="parent" />
    <xsl:variable name="id" select="ext:TranslateExternalID(string(ctg:id))" />
    <LEVEL ID="{$id}" EXTERNALID="{ctg:id}" PARENTID="{$parent}" ORDER="{ctg:sequence}">
      <NAME><xsl:value-of select="ctg:name" /></NAME>
      <VISIBLE><xsl:value-of select="ctg:displayed = 'true'" /></VISIBLE>
    </LEVEL>
    <xsl:apply-templates select="ctg:subCategories/ctg:category">
      <xsl:with-param name="parent" select="$id" />
    </xsl:apply-templates>
  </xsl:template>
</xsl:stylesheet>
