<?xml version="1.0" encoding="utf-8"?>
<!-- Zákazník obchodu do procedury S5JET_SCS5_ImportOdberatele; zákazníky předvolby IgnoreCustomers (výchozí: účet návštěvníků obchodu ACCOUNT_GUEST) vynechá. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="no" />
  <xsl:template match="CUSTOMER">
    <xsl:variable name="a" select="SUBJECTOBJECT/CONTACTADDRESSOBJECT" />
    <xsl:if test="ext:IsAllowCustomer(string(@UniqueID))">
    <Table Name="Odberatel">
      <Command>EXEC S5JET_SCS5_ImportOdberatele @GUIeShop = @GUIeShop, @ID = @ID, @Nazev = @Nazev, @ICO = @ICO, @DIC = @DIC, @Ulice = @Ulice, @Misto = @Misto, @PSC = @PSC, @Email = @Email, @Telefon = @Telefon</Command>
      <Columns>
        <Column Name="GUIeShop" Value="{ext:GetGUIDeShop()}" />
        <Column Name="ID" Value="{ext:TranslateInShopID(@UniqueID, 'Customers', '')}" />
        <Column Name="Nazev">
          <xsl:attribute name="Value">
            <xsl:choose>
              <xsl:when test="$a/FIRMNAME != ''"><xsl:value-of select="$a/FIRMNAME" /></xsl:when>
              <xsl:otherwise><xsl:value-of select="normalize-space(concat($a/FIRSTNAME, ' ', $a/SURNAME))" /></xsl:otherwise>
            </xsl:choose>
          </xsl:attribute>
        </Column>
        <Column Name="ICO" Value="{$a/COMPANYID}" />
        <Column Name="DIC" Value="{$a/TAXID}" />
        <Column Name="Ulice" Value="{normalize-space(concat($a/STREET, ' ', $a/STREETNO))}" />
        <Column Name="Misto" Value="{$a/CITY}" />
        <Column Name="PSC" Value="{$a/ZIPCODE}" />
        <Column Name="Email" Value="{$a/EMAIL}" />
        <Column Name="Telefon" Value="{$a/PHONE}" />
      </Columns>
    </Table>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
