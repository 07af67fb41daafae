<?xml version="1.0" encoding="utf-8"?>
<!-- Řádek pohledu S5JET_SCS5_ViewZakaznici do zákazníků obchodu. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="no" />
  <xsl:template match="Table">
    <xsl:variable name="c" select="Columns/Column" />
    <CUSTOMER UniqueID="{ext:TranslateExternalID($c[@Name='ID']/@Value, 'Customers')}">
      <ADDRESS>
        <FIRMNAME><xsl:value-of select="$c[@Name='Nazev']/@Value" /></FIRMNAME>
        <COMPANYID><xsl:value-of select="$c[@Name='ICO']/@Value" /></COMPANYID>
        <TAXID><xsl:value-of select="$c[@Name='DIC']/@Value" /></TAXID>
        <STREET><xsl:value-of select="$c[@Name='Ulice']/@Value" /></STREET>
        <CITY><xsl:value-of select="$c[@Name='Misto']/@Value" /></CITY>
        <ZIPCODE><xsl:value-of select="$c[@Name='PSC']/@Value" /></ZIPCODE>
        <EMAIL><xsl:value-of select="$c[@Name='Email']/@Value" /></EMAIL>
        <PHONE><xsl:value-of select="$c[@Name='Telefon']/@Value" /></PHONE>
      </ADDRESS>
    </CUSTOMER>
  </xsl:template>
</xsl:stylesheet>
