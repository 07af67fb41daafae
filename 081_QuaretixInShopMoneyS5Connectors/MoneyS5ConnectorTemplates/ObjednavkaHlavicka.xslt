<?xml version="1.0" encoding="utf-8"?>
<!-- Hlavička objednávky obchodu do procedury S5JET_SCS5_ImportObjednavky. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="no" />
  <xsl:template match="ORDER">
    <xsl:variable name="a" select="INVOICEADDRESS" />
    <Table Name="ObjednavkaPrijata">
      <Command>EXEC S5JET_SCS5_ImportObjednavky @GUIeShop = @GUIeShop, @ID = @ID, @Cislo = @Cislo, @Odberatel = @Odberatel, @Jmeno = @Jmeno, @Ulice = @Ulice, @Misto = @Misto, @PSC = @PSC, @Email = @Email, @DopravaPlatba = @DopravaPlatba, @Poznamka = @Poznamka, @Celkem = @Celkem, @Vytvoreno = @Vytvoreno, @_InsertExistOrder = @_InsertExistOrder</Command>
      <Columns>
        <Column Name="GUIeShop" Value="{ext:GetGUIDeShop()}" />
        <Column Name="ID" Value="{ext:TranslateInShopID(@UniqueID, 'Orders', '')}" />
        <Column Name="Cislo" Value="{ORDERNUMBER}" />
        <Column Name="Odberatel">
          <xsl:attribute name="Value">
            <xsl:if test="ACCOUNT/@UniqueID != ''"><xsl:value-of select="ext:TranslateInShopID(ACCOUNT/@UniqueID, 'Customers', '')" /></xsl:if>
          </xsl:attribute>
        </Column>
        <Column Name="Jmeno" Value="{normalize-space(concat($a/FIRSTNAME, ' ', $a/SURNAME))}" />
        <Column Name="Ulice" Value="{normalize-space(concat($a/STREET, ' ', $a/STREETNO))}" />
        <Column Name="Misto" Value="{$a/CITY}" />
        <Column Name="PSC" Value="{$a/ZIPCODE}" />
        <Column Name="Email" Value="{$a/EMAIL}" />
        <Column Name="DopravaPlatba" Value="{ext:TranslateDeliveryPayment(DELIVERYMETHOD/@UniqueID, PAYMENTMETHOD/@UniqueID)}" />
        <Column Name="Poznamka" Value="{NOTE}" />
        <Column Name="Celkem" Value="{TOTALPRICE}" />
        <Column Name="Vytvoreno" Value="{CREATED}" />
      </Columns>
    </Table>
  </xsl:template>
</xsl:stylesheet>
