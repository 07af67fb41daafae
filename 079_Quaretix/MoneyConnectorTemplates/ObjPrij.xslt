<?xml version="1.0" encoding="utf-8"?>
<!-- Objednávky obchodu (orders.xml) do importu přijatých objednávek Money S3; číslo objednávky je
     číslem dokladu, pod kterým Money o objednávce podá zprávu. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ext="xslExtension" exclude-result-prefixes="ext">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/">
    <MoneyData>
      <SeznamObjPrij>
        <xsl:for-each select="DATA/*">
          <xsl:variable name="number" select="ORDERNUMBER" />
          <xsl:variable name="transfer" select="ext:CreateTransferRecord(@UniqueID, ext:TranslateInShopID(@UniqueID, 'Orders', $number), $number)" />
          <ObjPrij>
            <Doklad><xsl:value-of select="$number" /></Doklad>
            <Popis><xsl:value-of select="ext:GetOrderDescription()" /></Popis>
            <Datum><xsl:value-of select="substring(CREATED, 1, 10)" /></Datum>
            <Poznamka><xsl:value-of select="NOTE" /></Poznamka>
            <DodOdb>
              <xsl:if test="ACCOUNT/@UniqueID != ''"><GUID><xsl:value-of select="ext:TranslateInShopID(ACCOUNT/@UniqueID, 'Customers', '')" /></GUID></xsl:if>
              <ObchNazev><xsl:value-of select="normalize-space(concat(INVOICEADDRESS/FIRSTNAME, ' ', INVOICEADDRESS/SURNAME))" /></ObchNazev>
              <ObchAdresa>
                <Ulice><xsl:value-of select="normalize-space(concat(INVOICEADDRESS/STREET, ' ', INVOICEADDRESS/STREETNO))" /></Ulice>
                <Misto><xsl:value-of select="INVOICEADDRESS/CITY" /></Misto>
                <PSC><xsl:value-of select="INVOICEADDRESS/ZIPCODE" /></PSC>
              </ObchAdresa>
              <Tel>
                <Pred><xsl:value-of select="ext:GetPhonePrefix(INVOICEADDRESS/PHONE)" /></Pred>
                <Cislo><xsl:value-of select="ext:GetPhoneBody(INVOICEADDRESS/PHONE)" /></Cislo>
              </Tel>
              <EMail><xsl:value-of select="INVOICEADDRESS/EMAIL" /></EMail>
            </DodOdb>
            <xsl:for-each select="ITEMS/ORDEREDPRODUCT">
              <Polozka>
                <Popis><xsl:value-of select="NAME" /></Popis>
                <PocetMJ><xsl:value-of select="AMOUNT" /></PocetMJ>
                <Cena><xsl:value-of select="PRICE" /></Cena>
                <SazbaDPH><xsl:value-of select="ext:TranslateInShopRateType(VATRATE)" /></SazbaDPH>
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
