-- Stand-in for the Money S5 database (the accounting program's SQL Server database), which these
-- machines lack: the e-shop interface Quaretix.InShop.MoneyS5Connectors works with, written from its
-- callers - the S5JET_SCS5_* views it and its shipped queries read (shops, price lists, languages,
-- delivery and payment pairs, customers, articles, received orders) and the S5JET_SCS5_Import*
-- procedures its export templates call - over a few tables of this stand-in's own.
-- Run batch by batch (split on GO) in an empty database on the SQL Server stand-in (stubs/SqlServer).

CREATE TABLE S5_Obchod (
	ID uniqueidentifier NOT NULL PRIMARY KEY,
	Kod nvarchar(20) NOT NULL,
	Nazev nvarchar(100) NOT NULL,
	TypCen int NOT NULL,
	VychoziCenik_ID uniqueidentifier NULL)
GO
CREATE TABLE S5_Cenik (
	ID uniqueidentifier NOT NULL PRIMARY KEY,
	Obchod_ID uniqueidentifier NOT NULL,
	Nazev nvarchar(100) NOT NULL)
GO
CREATE TABLE S5_ObchodJazyk (
	Obchod_ID uniqueidentifier NOT NULL,
	Kod nvarchar(10) NOT NULL,
	Nazev nvarchar(50) NOT NULL)
GO
CREATE TABLE S5_ZpusobDopravy (
	ID uniqueidentifier NOT NULL PRIMARY KEY,
	Nazev nvarchar(100) NOT NULL)
GO
CREATE TABLE S5_ZpusobPlatby (
	ID uniqueidentifier NOT NULL PRIMARY KEY,
	Nazev nvarchar(100) NOT NULL)
GO
CREATE TABLE S5_DopravaPlatba (
	ID uniqueidentifier NOT NULL PRIMARY KEY,
	Obchod_ID uniqueidentifier NOT NULL,
	ZpusobDopravy_ID uniqueidentifier NOT NULL,
	ZpusobPlatby_ID uniqueidentifier NOT NULL)
GO
CREATE TABLE S5_Artikl (
	ID uniqueidentifier NOT NULL PRIMARY KEY,
	Kod nvarchar(30) NOT NULL,
	Nazev nvarchar(200) NOT NULL,
	Popis nvarchar(max) NULL,
	SazbaDPH decimal(5, 2) NOT NULL,
	DodaciLhuta nvarchar(30) NULL,
	Zmeneno datetime NOT NULL)
GO
CREATE TABLE S5_ArtiklObchod (
	Artikl_ID uniqueidentifier NOT NULL,
	Obchod_ID uniqueidentifier NOT NULL,
	Cena decimal(18, 2) NOT NULL)
GO
CREATE TABLE S5_Firma (
	ID uniqueidentifier NOT NULL PRIMARY KEY,
	Nazev nvarchar(200) NOT NULL,
	ICO nvarchar(20) NULL,
	DIC nvarchar(20) NULL,
	Ulice nvarchar(100) NULL,
	Misto nvarchar(100) NULL,
	PSC nvarchar(10) NULL,
	Email nvarchar(100) NULL,
	Telefon nvarchar(30) NULL,
	Zmeneno datetime NOT NULL)
GO
CREATE TABLE S5_FirmaObchod (
	Firma_ID uniqueidentifier NOT NULL,
	Obchod_ID uniqueidentifier NOT NULL)
GO
CREATE TABLE S5_ObjednavkaPrijata (
	ID uniqueidentifier NOT NULL PRIMARY KEY,
	Obchod_ID uniqueidentifier NOT NULL,
	CisloObjednavky nvarchar(30) NOT NULL,
	Odberatel_ID uniqueidentifier NULL,
	Jmeno nvarchar(200) NULL,
	Ulice nvarchar(100) NULL,
	Misto nvarchar(100) NULL,
	PSC nvarchar(10) NULL,
	Email nvarchar(100) NULL,
	DopravaPlatba_ID uniqueidentifier NULL,
	Poznamka nvarchar(max) NULL,
	CenaCelkem decimal(18, 2) NOT NULL,
	Stav nvarchar(30) NOT NULL,
	Vytvoreno datetime NOT NULL)
GO
CREATE TABLE S5_ObjednavkaPrijataPolozka (
	Objednavka_ID uniqueidentifier NOT NULL,
	Artikl_ID uniqueidentifier NOT NULL,
	Nazev nvarchar(200) NOT NULL,
	Mnozstvi decimal(18, 3) NOT NULL,
	JednCena decimal(18, 2) NOT NULL,
	SazbaDPH decimal(5, 2) NOT NULL)
GO

CREATE VIEW S5JET_SCS5_ViewObchody AS
	SELECT o.ID AS GUIeShop, o.Kod, o.Nazev, o.TypCen, o.VychoziCenik_ID AS VychoziCenikProReg
	FROM S5_Obchod o
GO
CREATE VIEW S5JET_SCS5_ViewCeniky AS
	SELECT c.ID AS GUIPriceList, c.Nazev AS sName, c.Obchod_ID AS GUIeShop
	FROM S5_Cenik c
GO
CREATE VIEW S5JET_SCS5_ViewObchodyJazyky AS
	SELECT j.Obchod_ID AS GUIeShop, j.Kod, j.Nazev
	FROM S5_ObchodJazyk j
GO
CREATE VIEW S5JET_SCS5_ViewDopravaPlatba AS
	SELECT dp.ID AS GUIDopravaPlatba, dp.Obchod_ID AS GUIeShop,
		dp.ZpusobDopravy_ID, d.Nazev AS sDeliveryName, dp.ZpusobPlatby_ID, p.Nazev AS sPaymentName
	FROM S5_DopravaPlatba dp
		JOIN S5_ZpusobDopravy d ON d.ID = dp.ZpusobDopravy_ID
		JOIN S5_ZpusobPlatby p ON p.ID = dp.ZpusobPlatby_ID
GO
CREATE VIEW S5JET_SCS5_ViewZbozi AS
	SELECT a.ID, ao.Obchod_ID AS GUIeShop, a.Kod, a.Nazev, a.Popis, ao.Cena, a.SazbaDPH, a.DodaciLhuta, a.Zmeneno
	FROM S5_Artikl a
		JOIN S5_ArtiklObchod ao ON ao.Artikl_ID = a.ID
GO
CREATE VIEW S5JET_SCS5_ViewZakaznici AS
	SELECT f.ID, fo.Obchod_ID AS GUIeShop, f.Nazev, f.ICO, f.DIC, f.Ulice, f.Misto, f.PSC, f.Email, f.Telefon, f.Zmeneno
	FROM S5_Firma f
		JOIN S5_FirmaObchod fo ON fo.Firma_ID = f.ID
GO
CREATE VIEW S5JET_SCS5_ViewObjednavky AS
	SELECT o.ID, o.Obchod_ID AS GUIeShop, o.CisloObjednavky, o.Stav, o.Vytvoreno AS Zmeneno
	FROM S5_ObjednavkaPrijata o
GO

-- A customer from the shop: created, or updated under its ID, and published in the shop.
CREATE PROCEDURE S5JET_SCS5_ImportOdberatele
	@GUIeShop nvarchar(40), @ID nvarchar(40), @Nazev nvarchar(200), @ICO nvarchar(20), @DIC nvarchar(20),
	@Ulice nvarchar(100), @Misto nvarchar(100), @PSC nvarchar(10), @Email nvarchar(100), @Telefon nvarchar(30)
AS
BEGIN
	IF ISNULL(@Nazev, N'') = N''
	BEGIN
		RAISERROR(N'Odběratel nemá název.', 16, 1)
		RETURN
	END
	IF EXISTS (SELECT * FROM S5_Firma WHERE ID = @ID)
		UPDATE S5_Firma SET Nazev = @Nazev, ICO = @ICO, DIC = @DIC, Ulice = @Ulice, Misto = @Misto, PSC = @PSC,
			Email = @Email, Telefon = @Telefon, Zmeneno = GETDATE()
		WHERE ID = @ID
	ELSE
		INSERT INTO S5_Firma (ID, Nazev, ICO, DIC, Ulice, Misto, PSC, Email, Telefon, Zmeneno)
		VALUES (@ID, @Nazev, @ICO, @DIC, @Ulice, @Misto, @PSC, @Email, @Telefon, GETDATE())
	IF NOT EXISTS (SELECT * FROM S5_FirmaObchod WHERE Firma_ID = @ID AND Obchod_ID = @GUIeShop)
		INSERT INTO S5_FirmaObchod (Firma_ID, Obchod_ID) VALUES (@ID, @GUIeShop)
END
GO

-- The header of an order from the shop. An order number the shop already has is refused unless
-- @_InsertExistOrder is 1; then the order is imported again in place of the old one.
CREATE PROCEDURE S5JET_SCS5_ImportObjednavky
	@GUIeShop nvarchar(40), @ID nvarchar(40), @Cislo nvarchar(30), @Odberatel nvarchar(40), @Jmeno nvarchar(200),
	@Ulice nvarchar(100), @Misto nvarchar(100), @PSC nvarchar(10), @Email nvarchar(100), @DopravaPlatba nvarchar(40),
	@Poznamka nvarchar(max), @Celkem nvarchar(30), @Vytvoreno nvarchar(30), @_InsertExistOrder nvarchar(1)
AS
BEGIN
	DECLARE @old uniqueidentifier
	SELECT @old = ID FROM S5_ObjednavkaPrijata WHERE Obchod_ID = @GUIeShop AND CisloObjednavky = @Cislo
	IF @old IS NOT NULL
	BEGIN
		IF @_InsertExistOrder <> N'1'
		BEGIN
			DECLARE @message nvarchar(200)
			SET @message = N'Objednávka ' + @Cislo + N' už v Money S5 je.'
			RAISERROR(@message, 16, 1)
			RETURN
		END
		DELETE FROM S5_ObjednavkaPrijataPolozka WHERE Objednavka_ID = @old
		DELETE FROM S5_ObjednavkaPrijata WHERE ID = @old
	END
	INSERT INTO S5_ObjednavkaPrijata (ID, Obchod_ID, CisloObjednavky, Odberatel_ID, Jmeno, Ulice, Misto, PSC, Email,
		DopravaPlatba_ID, Poznamka, CenaCelkem, Stav, Vytvoreno)
	VALUES (@ID, @GUIeShop, @Cislo, NULLIF(@Odberatel, N''), @Jmeno, @Ulice, @Misto, @PSC, @Email,
		NULLIF(@DopravaPlatba, N''), @Poznamka, CAST(@Celkem AS decimal(18, 2)), N'Přijata', CAST(@Vytvoreno AS datetime))
END
GO

-- An item of an order imported by S5JET_SCS5_ImportObjednavky; the article is found by its code.
CREATE PROCEDURE S5JET_SCS5_ImportPolozkyObjednavky
	@GUIeShop nvarchar(40), @Cislo nvarchar(30), @Kod nvarchar(30), @Nazev nvarchar(200), @Mnozstvi nvarchar(30),
	@JednCena nvarchar(30), @SazbaDPH nvarchar(10), @_InsertExistOrder nvarchar(1)
AS
BEGIN
	DECLARE @order uniqueidentifier, @article uniqueidentifier
	SELECT @order = ID FROM S5_ObjednavkaPrijata WHERE Obchod_ID = @GUIeShop AND CisloObjednavky = @Cislo
	SELECT @article = ID FROM S5_Artikl WHERE Kod = @Kod
	IF @article IS NULL
	BEGIN
		DECLARE @message nvarchar(200)
		SET @message = N'Artikl s kódem ' + @Kod + N' v Money S5 není.'
		RAISERROR(@message, 16, 1)
		RETURN
	END
	INSERT INTO S5_ObjednavkaPrijataPolozka (Objednavka_ID, Artikl_ID, Nazev, Mnozstvi, JednCena, SazbaDPH)
	VALUES (@order, @article, @Nazev, CAST(@Mnozstvi AS decimal(18, 3)), CAST(@JednCena AS decimal(18, 2)), CAST(@SazbaDPH AS decimal(5, 2)))
END
GO
