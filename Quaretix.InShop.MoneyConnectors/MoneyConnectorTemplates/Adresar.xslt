<?xml version="1.0" encoding="utf-8"?>
<!-- Adresář Money S3 (Adresar.xml) do zákazníků obchodu: údaje firmy v kontaktní adrese subjektu zákazníka. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/">
    <DATA Mode="{ext:GetModeAsXmlModeValue()}">
      <xsl:for-each select="MoneyData/SeznamFirem/Firma">
        <xsl:variable name="person">
          <xsl:choose>
            <xsl:when test="Osoba/Prijmeni != ''"><xsl:value-of select="concat(Osoba/Jmeno, ' ', Osoba/Prijmeni)" /></xsl:when>
            <xsl:otherwise><xsl:value-of select="Nazev" /></xsl:otherwise>
          </xsl:choose>
        </xsl:variable>
        <CUSTOMER UniqueID="{ext:TranslateExternalID(GUID, 'Customers')}">
          <SUBJECTOBJECT><CONTACTADDRESSOBJECT>
            <FIRSTNAME><xsl:value-of select="ext:GetFirstName(normalize-space($person))" /></FIRSTNAME>
            <SURNAME><xsl:value-of select="ext:GetSurname(normalize-space($person))" /></SURNAME>
            <xsl:if test="ICO != ''"><FIRMNAME><xsl:value-of select="Nazev" /></FIRMNAME></xsl:if>
            <COMPANYID><xsl:value-of select="ICO" /></COMPANYID>
            <TAXID><xsl:value-of select="DIC" /></TAXID>
            <STREET><xsl:value-of select="ext:GetStreetName(Adresa/Ulice)" /></STREET>
            <STREETNO><xsl:value-of select="ext:GetStreetNumber(Adresa/Ulice)" /></STREETNO>
            <CITY><xsl:value-of select="Adresa/Misto" /></CITY>
            <ZIPCODE><xsl:value-of select="Adresa/PSC" /></ZIPCODE>
            <EMAIL><xsl:value-of select="EMail" /></EMAIL>
            <PHONE><xsl:value-of select="concat(Tel/Pred, Tel/Cislo)" /></PHONE>
          </CONTACTADDRESSOBJECT></SUBJECTOBJECT>
        </CUSTOMER>
      </xsl:for-each>
    </DATA>
  </xsl:template>
</xsl:stylesheet>
