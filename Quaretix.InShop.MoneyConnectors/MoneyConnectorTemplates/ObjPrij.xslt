<?xml version="1.0" encoding="utf-8"?>
<!-- Objednávky obchodu (orders.xml: záznamy pojmenované podle exportované tabulky) do importu přijatých
     objednávek Money S3; číslo objednávky je číslem dokladu, pod kterým Money o objednávce podá zprávu.
     Adresa je fakturační, bez ní dodací; objednávka návštěvníka (účet ACCOUNT_GUEST) nemá odběratele z adresáře. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/">
    <MoneyData>
      <SeznamObjPrij>
        <xsl:for-each select="DATA/*">
          <xsl:variable name="number" select="DOCUMENTNUMBER" />
          <xsl:variable name="a" select="(INVOICEADDRESS[normalize-space(.)] | DELIVERYADDRESS[not(normalize-space(../INVOICEADDRESS))])[1]" />
          <xsl:variable name="transfer" select="ext:CreateTransferRecord(@UniqueID, ext:TranslateInShopID(@UniqueID, 'Orders', $number), $number)" />
          <ObjPrij>
            <Doklad><xsl:value-of select="$number" /></Doklad>
            <Popis><xsl:value-of select="ext:GetOrderDescription()" /></Popis>
            <Datum><xsl:value-of select="substring(CREATEDON, 1, 10)" /></Datum>
            <Poznamka><xsl:value-of select="COMMENT" /></Poznamka>
            <DodOdb>
              <xsl:if test="ORDERINGACCOUNT/@UniqueID != '' and ORDERINGACCOUNT/@UniqueID != 'ACCOUNT_GUEST'"><GUID><xsl:value-of select="ext:TranslateInShopID(ORDERINGACCOUNT/@UniqueID, 'Customers', '')" /></GUID></xsl:if>
              <ObchNazev><xsl:value-of select="normalize-space(concat($a/FIRSTNAME, ' ', $a/SURNAME))" /></ObchNazev>
              <ObchAdresa>
                <Ulice><xsl:value-of select="normalize-space(concat($a/STREET, ' ', $a/STREETNO))" /></Ulice>
                <Misto><xsl:value-of select="$a/CITY" /></Misto>
                <PSC><xsl:value-of select="$a/ZIPCODE" /></PSC>
              </ObchAdresa>
              <Tel>
                <Pred><xsl:value-of select="ext:GetPhonePrefix($a/PHONE)" /></Pred>
                <Cislo><xsl:value-of select="ext:GetPhoneBody($a/PHONE)" /></Cislo>
              </Tel>
              <EMail><xsl:value-of select="$a/EMAIL" /></EMail>
            </DodOdb>
            <xsl:for-each select="ORDEREDPRODUCTS/ORDEREDPRODUCT">
              <Polozka>
                <Popis><xsl:value-of select="NAME" /></Popis>
                <PocetMJ><xsl:value-of select="PIECES" /></PocetMJ>
                <Cena><xsl:value-of select="PIECEPRICE" /></Cena>
                <SazbaDPH><xsl:value-of select="ext:TranslateInShopRateType(VATRATE/@UniqueID)" /></SazbaDPH>
                <SklPolozka>
                  <KmKarta><Katalog><xsl:value-of select="CATALOGUENUMBER" /></Katalog></KmKarta>
                </SklPolozka>
              </Polozka>
            </xsl:for-each>
          </ObjPrij>
        </xsl:for-each>
      </SeznamObjPrij>
    </MoneyData>
  </xsl:template>
</xsl:stylesheet>
