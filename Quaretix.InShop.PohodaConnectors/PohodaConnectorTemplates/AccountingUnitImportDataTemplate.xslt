<?xml version="1.0" encoding="utf-8"?>
<!-- Seznam účetních jednotek Pohody jako seznam PohodaAccountingUnit (ListAccountingUnit.xml). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
  xmlns:rsp="http://www.stormware.cz/schema/version_2/response.xsd"
  xmlns:lst="http://www.stormware.cz/schema/version_2/list.xsd"
  xmlns:acu="http://www.stormware.cz/schema/version_2/accountingunit.xsd"
  xmlns:typ="http://www.stormware.cz/schema/version_2/type.xsd"
  exclude-result-prefixes="rsp lst acu typ">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <ArrayOfPohodaAccountingUnit>
      <xsl:for-each select="rsp:responsePack/rsp:responsePackItem/lst:listAccountingUnit/lst:itemAccountingUnit">
        <PohodaAccountingUnit Name="{acu:unitIdentity/typ:company}" IC="{acu:unitIdentity/typ:ico}" Year="{acu:year}" DataFile="{acu:dataFile}" />
      </xsl:for-each>
    </ArrayOfPohodaAccountingUnit>
  </xsl:template>
</xsl:stylesheet>
