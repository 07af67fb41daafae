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
      <xsl:apply-templates select="rsp:responsePack/rsp:responsePackItem/lCtg:listCategory/ctg:category" />
    </LEVELLIST>
  </xsl:template>
  <xsl:template match="ctg:category">
    <!-- nadřazená úroveň se zjišťuje jen u kategorií nejvyšší úrovně, když nějaké jsou -->
    <xsl:param name="parent" select="ext:GetNewLevelParentLevel()" />
    <xsl:variable name="id" select="ext:TranslateExternalID(string(ctg:id))" />
    <LEVEL UniqueID="{$id}" EXTERNALID="{ctg:id}">
      <NAME><xsl:value-of select="ctg:name" /></NAME>
      <HIDDEN><xsl:value-of select="ctg:displayed != 'true'" /></HIDDEN>
      <ORDERING><xsl:value-of select="ctg:sequence" /></ORDERING>
      <PARENTLEVEL UniqueID="{$parent}" />
    </LEVEL>
    <xsl:apply-templates select="ctg:subCategories/ctg:category">
      <xsl:with-param name="parent" select="$id" />
    </xsl:apply-templates>
  </xsl:template>
</xsl:stylesheet>
