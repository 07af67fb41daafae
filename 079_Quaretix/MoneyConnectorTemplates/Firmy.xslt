<?xml version="1.0" encoding="utf-8"?>
<!-- Zákazníci obchodu (customers.xml) do importu adresáře Money S3. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/">
    <MoneyData>
      <SeznamFirem>
        <xsl:for-each select="DATA/CUSTOMER">
          <xsl:variable name="guid" select="ext:TranslateInShopID(@UniqueID, 'Customers', '')" />
          <xsl:variable name="name">
            <xsl:choose>
              <xsl:when test="ADDRESS/FIRMNAME != ''"><xsl:value-of select="ADDRESS/FIRMNAME" /></xsl:when>
              <xsl:otherwise><xsl:value-of select="normalize-space(concat(ADDRESS/FIRSTNAME, ' ', ADDRESS/SURNAME))" /></xsl:otherwise>
            </xsl:choose>
          </xsl:variable>
          <xsl:variable name="transfer" select="ext:CreateTransferRecord(@UniqueID, $guid, $name)" />
          <Firma>
            <GUID><xsl:value-of select="$guid" /></GUID>
            <Nazev><xsl:value-of select="$name" /></Nazev>
            <ICO><xsl:value-of select="ADDRESS/COMPANYID" /></ICO>
            <DIC><xsl:value-of select="ADDRESS/TAXID" /></DIC>
            <Adresa>
              <Ulice><xsl:value-of select="normalize-space(concat(ADDRESS/STREET, ' ', ADDRESS/STREETNO))" /></Ulice>
              <Misto><xsl:value-of select="ADDRESS/CITY" /></Misto>
              <PSC><xsl:value-of select="ADDRESS/ZIPCODE" /></PSC>
            </Adresa>
            <Tel>
              <Pred><xsl:value-of select="ext:GetPhonePrefix(ADDRESS/PHONE)" /></Pred>
              <Cislo><xsl:value-of select="ext:GetPhoneBody(ADDRESS/PHONE)" /></Cislo>
            </Tel>
            <EMail><xsl:value-of select="ADDRESS/EMAIL" /></EMail>
            <Osoba>
              <Jmeno><xsl:value-of select="ADDRESS/FIRSTNAME" /></Jmeno>
              <Prijmeni><xsl:value-of select="ADDRESS/SURNAME" /></Prijmeni>
            </Osoba>
          </Firma>
        </xsl:for-each>
      </SeznamFirem>
    </MoneyData>
  </xsl:template>
</xsl:stylesheet>
