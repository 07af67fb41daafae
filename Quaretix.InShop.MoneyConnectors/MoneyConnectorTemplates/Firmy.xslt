<?xml version="1.0" encoding="utf-8"?>
<!-- Zákazníci obchodu (customers.xml: záznamy pojmenované podle exportované tabulky, adresa v kontaktní adrese subjektu) do importu adresáře Money S3;
     vynechá zákazníky předvolby IgnoreCustomers (výchozí: účet návštěvníků obchodu ACCOUNT_GUEST). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/">
    <MoneyData>
      <SeznamFirem>
        <xsl:for-each select="DATA/*[ext:IsAllowCustomer(string(@UniqueID))]">
          <xsl:variable name="guid" select="ext:TranslateInShopID(@UniqueID, 'Customers', '')" />
          <xsl:variable name="name">
            <xsl:choose>
              <xsl:when test="SUBJECTOBJECT/CONTACTADDRESSOBJECT/FIRMNAME != ''"><xsl:value-of select="SUBJECTOBJECT/CONTACTADDRESSOBJECT/FIRMNAME" /></xsl:when>
              <xsl:otherwise><xsl:value-of select="normalize-space(concat(SUBJECTOBJECT/CONTACTADDRESSOBJECT/FIRSTNAME, ' ', SUBJECTOBJECT/CONTACTADDRESSOBJECT/SURNAME))" /></xsl:otherwise>
            </xsl:choose>
          </xsl:variable>
          <xsl:variable name="transfer" select="ext:CreateTransferRecord(@UniqueID, $guid, $name)" />
          <Firma>
            <GUID><xsl:value-of select="$guid" /></GUID>
            <Nazev><xsl:value-of select="$name" /></Nazev>
            <ICO><xsl:value-of select="SUBJECTOBJECT/CONTACTADDRESSOBJECT/COMPANYID" /></ICO>
            <DIC><xsl:value-of select="SUBJECTOBJECT/CONTACTADDRESSOBJECT/TAXID" /></DIC>
            <Adresa>
              <Ulice><xsl:value-of select="normalize-space(concat(SUBJECTOBJECT/CONTACTADDRESSOBJECT/STREET, ' ', SUBJECTOBJECT/CONTACTADDRESSOBJECT/STREETNO))" /></Ulice>
              <Misto><xsl:value-of select="SUBJECTOBJECT/CONTACTADDRESSOBJECT/CITY" /></Misto>
              <PSC><xsl:value-of select="SUBJECTOBJECT/CONTACTADDRESSOBJECT/ZIPCODE" /></PSC>
            </Adresa>
            <Tel>
              <Pred><xsl:value-of select="ext:GetPhonePrefix(SUBJECTOBJECT/CONTACTADDRESSOBJECT/PHONE)" /></Pred>
              <Cislo><xsl:value-of select="ext:GetPhoneBody(SUBJECTOBJECT/CONTACTADDRESSOBJECT/PHONE)" /></Cislo>
            </Tel>
            <EMail><xsl:value-of select="SUBJECTOBJECT/CONTACTADDRESSOBJECT/EMAIL" /></EMail>
            <Osoba>
              <Jmeno><xsl:value-of select="SUBJECTOBJECT/CONTACTADDRESSOBJECT/FIRSTNAME" /></Jmeno>
              <Prijmeni><xsl:value-of select="SUBJECTOBJECT/CONTACTADDRESSOBJECT/SURNAME" /></Prijmeni>
            </Osoba>
          </Firma>
        </xsl:for-each>
      </SeznamFirem>
    </MoneyData>
  </xsl:template>
</xsl:stylesheet>
