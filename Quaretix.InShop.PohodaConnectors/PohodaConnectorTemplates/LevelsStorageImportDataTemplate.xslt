<?xml version="1.0" encoding="utf-8"?>
<!-- Úrovně katalogu z členění skladu zásob (Levels.xml), když se členění používá jako úrovně. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lStk="http://www.stormware.cz/schema/version_2/list_stock.xsd"
  xmlns:stk="http://www.stormware.cz/schema/version_2/stock.xsd"
  xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="ext rsp lStk stk typ">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <LEVELLIST Mode="{ext:GetProductModeAsXmlModeValue()}">
      <xsl:value-of select="ext:createLocalVariablesDictionary()" />
      <xsl:for-each select="rsp:responsePack/rsp:responsePackItem/lStk:listStock/lStk:stock/stk:stockHeader/stk:storage/typ:ids">
        <!-- CreateLevels vrací každou cestu jen jednou; společné začátky cest se vypíší jen poprvé. -->
        <xsl:for-each select="ext:CreateLevels(string(.))">
          <xsl:if test="ext:isEqualLocalVariableWithValue(string(@id), '')">
            <xsl:value-of select="ext:setLocalVariable(string(@id), 'done')" />
            <LEVEL UniqueID="{ext:TranslateExternalID(string(@id))}" EXTERNALID="{@id}">
              <NAME><xsl:value-of select="." /></NAME>
              <ORDERING><xsl:value-of select="@order" /></ORDERING>
              <PARENTLEVEL>
                <xsl:attribute name="UniqueID">
                  <xsl:choose>
                    <xsl:when test="@type = 3"><xsl:value-of select="@parentId" /></xsl:when>
                    <xsl:otherwise><xsl:value-of select="ext:TranslateExternalID(string(@parentId))" /></xsl:otherwise>
                  </xsl:choose>
                </xsl:attribute>
              </PARENTLEVEL>
            </LEVEL>
          </xsl:if>
        </xsl:for-each>
      </xsl:for-each>
    </LEVELLIST>
  </xsl:template>
</xsl:stylesheet>
