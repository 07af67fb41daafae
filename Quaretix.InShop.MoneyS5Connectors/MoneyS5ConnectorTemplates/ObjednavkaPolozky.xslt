<?xml version="1.0" encoding="utf-8"?>
<!-- Položky objednávky obchodu do procedury S5JET_SCS5_ImportPolozkyObjednavky, jedna řádka na položku. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="no" />
  <xsl:template match="ORDER">
    <Table Name="ObjednavkaPrijataPolozka">
      <Command>EXEC S5JET_SCS5_ImportPolozkyObjednavky @GUIeShop = @GUIeShop, @Cislo = @Cislo, @Kod = @Kod, @Nazev = @Nazev, @Mnozstvi = @Mnozstvi, @JednCena = @JednCena, @SazbaDPH = @SazbaDPH, @_InsertExistOrder = @_InsertExistOrder</Command>
      <Rows>
        <xsl:for-each select="ORDEREDPRODUCTS/ORDEREDPRODUCT">
          <Columns Name="Polozka" Type="Row">
            <Column Name="GUIeShop" Value="{ext:GetGUIDeShop()}" />
            <Column Name="Cislo" Value="{../../DOCUMENTNUMBER}" />
            <Column Name="Kod" Value="{CATALOGUENUMBER}" />
            <Column Name="Nazev" Value="{NAME}" />
            <Column Name="Mnozstvi" Value="{PIECES}" />
            <Column Name="JednCena" Value="{PIECEPRICE}" />
            <Column Name="SazbaDPH" Value="{VATRATEVALUE}" />
          </Columns>
        </xsl:for-each>
      </Rows>
    </Table>
  </xsl:template>
</xsl:stylesheet>
