<?xml version="1.0" encoding="utf-8"?>
<!-- Žádost o seznam ceníků (entita ImportCodebooks). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension"
  xmlns:dat="http://www.stormware.cz/schema/version_2/data.xsd"
  xmlns:lst="http://www.stormware.cz/schema/version_2/list.xsd"
  exclude-result-prefixes="ext">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <dat:dataPack id="PriceListImportRequestTemplate" ico="{ext:GetIco()}" application="InShop" version="2.0" note="Seznam ceníků">
      <dat:dataPackItem id="PriceList" version="2.0">
        <lst:listPriceListRequest version="2.0" />
      </dat:dataPackItem>
    </dat:dataPack>
  </xsl:template>
</xsl:stylesheet>
