<?xml version="1.0" encoding="utf-8"?>
<!-- Hlavička objednávky obchodu (záznam ORDER exportu objednávek s vlastnostmi objednávky) do procedury
     S5JET_SCS5_ImportObjednavky. Adresa je fakturační, bez ní dodací; doprava a platba se párují podle způsobů dopravy a platby obchodu,
     které objednávka nezrušila, jen u objednávky, jejíž platbu mapování plateb modulu zná. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="no" />
  <xsl:template match="ORDER">
    <xsl:variable name="a" select="(INVOICEADDRESS[normalize-space(.)] | DELIVERYADDRESS[not(normalize-space(../INVOICEADDRESS))])[1]" />
    <xsl:variable name="payment" select="string(ORDERPAYMENTMETHODS/*[not(REFUSED = 'True')]/PAYMENTMETHOD/@UniqueID)" />
    <xsl:variable name="delivery" select="string(ORDERDELIVERYMETHODS/*[not(DELIVERYCANCELLED = 'True')]/DELIVERYMETHOD/@UniqueID)" />
    <Table Name="ObjednavkaPrijata">
      <Command>EXEC S5JET_SCS5_ImportObjednavky @GUIeShop = @GUIeShop, @ID = @ID, @Cislo = @Cislo, @Odberatel = @Odberatel, @Jmeno = @Jmeno, @Ulice = @Ulice, @Misto = @Misto, @PSC = @PSC, @Email = @Email, @DopravaPlatba = @DopravaPlatba, @Poznamka = @Poznamka, @Celkem = @Celkem, @Vytvoreno = @Vytvoreno, @_InsertExistOrder = @_InsertExistOrder</Command>
      <Columns>
        <Column Name="GUIeShop" Value="{ext:GetGUIDeShop()}" />
        <Column Name="ID" Value="{ext:TranslateInShopID(@UniqueID, 'Orders', '')}" />
        <Column Name="Cislo" Value="{DOCUMENTNUMBER}" />
        <Column Name="Odberatel">
          <xsl:attribute name="Value">
            <xsl:if test="ORDERINGACCOUNT/@UniqueID != ''"><xsl:value-of select="ext:TranslateInShopID(string(ORDERINGACCOUNT/@UniqueID), 'Customers', '')" /></xsl:if>
          </xsl:attribute>
        </Column>
        <Column Name="Jmeno" Value="{normalize-space(concat($a/FIRSTNAME, ' ', $a/SURNAME))}" />
        <Column Name="Ulice" Value="{normalize-space(concat($a/STREET, ' ', $a/STREETNO))}" />
        <Column Name="Misto" Value="{$a/CITY}" />
        <Column Name="PSC" Value="{$a/ZIPCODE}" />
        <Column Name="Email" Value="{$a/EMAIL}" />
        <Column Name="DopravaPlatba">
          <xsl:attribute name="Value">
            <xsl:if test="$delivery and ext:CanTranslateInShopPaymentType($payment)"><xsl:value-of select="ext:TranslateDeliveryPayment($delivery, $payment)" /></xsl:if>
          </xsl:attribute>
        </Column>
        <Column Name="Poznamka" Value="{COMMENT}" />
        <Column Name="Celkem" Value="{CUSTOMERPRICEANDPAYMENTWITHVAT}" />
        <Column Name="Vytvoreno" Value="{CREATEDON}" />
      </Columns>
    </Table>
  </xsl:template>
</xsl:stylesheet>
