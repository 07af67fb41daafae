<?xml version="1.0" encoding="utf-8"?>
<!-- Seznam ceníků Pohody jako číselník DatabaseRow (PriceLists.xml): ID je zkratka ceníku, Code jeho název. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lst="http://www.stormware.cz/schema/version_2/list.xsd"
  xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="rsp lst typ">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <ArrayOfDatabaseRow>
      <xsl:for-each select="rsp:responsePack/rsp:responsePackItem/lst:listPriceList/lst:itemPriceList">
        <DatabaseRow ID="{typ:ids}" Code="{typ:name}" />
      </xsl:for-each>
    </ArrayOfDatabaseRow>
  </xsl:template>
</xsl:stylesheet>
