<?xml version="1.0" encoding="utf-8"?>
<!-- Žádost o strom kategorií internetového obchodu (úrovně katalogu, když se nepoužívá členění skladu). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd"
  xmlns:lCtg="http://www.stormware.cz/schema/version_2/list_category.xsd"
  exclude-result-prefixes="ext">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <dat:dataPack id="LevelsImportRequestTemplate" ico="{ext:GetIco()}" application="InShop" version="2.0" note="Kategorie">
      <dat:dataPackItem id="Levels" version="2.0">
        <lCtg:listCategoryRequest version="2.0" />
      </dat:dataPackItem>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
