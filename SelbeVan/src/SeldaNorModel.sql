-- SeldaNor database schema (SQLite): the tables and views that SeldaNorModel.edmx maps, the fixed lists and the first administrator.
-- Create a database file:  sqlite3 SeldaNor.db < SeldaNorModel.sql
PRAGMA foreign_keys = ON;
CREATE TABLE [Adresy] (
    [AdresaID] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [TypAdresy] tinyint NOT NULL,
    [Ulice] nvarchar,
    [Mesto] nvarchar,
    [PSC] nvarchar,
    [Zeme] uniqueidentifier NOT NULL,
    [Platne] bit NOT NULL,
    [Nazev] nvarchar,
    [Misto] nvarchar,
    [Cislo] nvarchar,
    [Telefon] nvarchar,
    [EMAIL] nvarchar,
    [Kontaktni_osoba] nvarchar,
    [CisloPovoleni] nvarchar,
    [PlatnostPovoleni] datetime,
    [Poznamka] nvarchar,
    [Mobil] nvarchar,
    [KontaktniOsobaMobil] nvarchar,
    [TypKontaktu] int NOT NULL,
    [KocovkaAccess] bit NOT NULL,
    [PotlacovacAccess] bit NOT NULL,
    [ImportNaKoceVychozi] bit NOT NULL,
    [VychoziFakturacni] bit NOT NULL,
    PRIMARY KEY ([AdresaID]),
    FOREIGN KEY ([TypAdresy]) REFERENCES [TypAdresy] ([TypAdresyID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID]),
    FOREIGN KEY ([Zeme]) REFERENCES [Zeme] ([ZemeID])
);
CREATE TABLE [Barvy] (
    [BarvaID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    PRIMARY KEY ([BarvaID])
);
CREATE TABLE [Bezpecnosti] (
    [BezpecnostID] uniqueidentifier NOT NULL,
    [Hodnota] nvarchar,
    PRIMARY KEY ([BezpecnostID])
);
CREATE TABLE [DataVarianty] (
    [DataVariantyID] uniqueidentifier NOT NULL,
    [DilVarianty] uniqueidentifier NOT NULL,
    [Vlastnost] uniqueidentifier NOT NULL,
    [HodnotaVlastnosti] uniqueidentifier NOT NULL,
    PRIMARY KEY ([DataVariantyID]),
    FOREIGN KEY ([Vlastnost]) REFERENCES [Vlastnosti] ([VlastnostID]),
    FOREIGN KEY ([DilVarianty]) REFERENCES [Dily2Varianty] ([Dily2VariantyID])
);
CREATE TABLE [Dorny] (
    [DornID] uniqueidentifier NOT NULL,
    [Hodnota] int NOT NULL,
    PRIMARY KEY ([DornID])
);
CREATE TABLE [Druh] (
    [DruhID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    PRIMARY KEY ([DruhID])
);
CREATE TABLE [HodnotyVlastnosti] (
    [HodnotaVlastnostiID] uniqueidentifier NOT NULL,
    [Vlastnost] uniqueidentifier NOT NULL,
    [Hodnota] nvarchar,
    PRIMARY KEY ([HodnotaVlastnostiID])
);
CREATE TABLE [HotoveSestavy] (
    [HotovaSestavaID] uniqueidentifier NOT NULL,
    [Klic] nvarchar,
    [Nazev] nvarchar,
    [Sestava] uniqueidentifier NOT NULL,
    PRIMARY KEY ([HotovaSestavaID]),
    FOREIGN KEY ([Sestava]) REFERENCES [Sestavy] ([SestavaID])
);
CREATE TABLE [MapaRozmeryVlastnosti] (
    [MapaRozmeryVlastnostiID] uniqueidentifier NOT NULL,
    [PodskupinaSkupiny] uniqueidentifier NOT NULL,
    [Rozmer] int NOT NULL,
    [Vlastnost] uniqueidentifier NOT NULL,
    PRIMARY KEY ([MapaRozmeryVlastnostiID]),
    FOREIGN KEY ([PodskupinaSkupiny]) REFERENCES [PodskupinySkupin] ([PodskupinySkupinID]),
    FOREIGN KEY ([Vlastnost]) REFERENCES [Vlastnosti] ([VlastnostID])
);
CREATE TABLE [Materialy] (
    [MaterialID] uniqueidentifier NOT NULL,
    [Material] nvarchar,
    PRIMARY KEY ([MaterialID])
);
CREATE TABLE [Modely] (
    [ModelID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    PRIMARY KEY ([ModelID])
);
CREATE TABLE [Nalehavky] (
    [NalehavkaID] uniqueidentifier NOT NULL,
    [Hodnota] int NOT NULL,
    PRIMARY KEY ([NalehavkaID])
);
CREATE TABLE [Opracovani] (
    [OpracovaníID] uniqueidentifier NOT NULL,
    [Typ] nvarchar,
    PRIMARY KEY ([OpracovaníID])
);
CREATE TABLE [Osy] (
    [OsaID] uniqueidentifier NOT NULL,
    [Hodnota] int NOT NULL,
    PRIMARY KEY ([OsaID])
);
CREATE TABLE [Otvirani] (
    [OtviraniID] uniqueidentifier NOT NULL,
    [Hodnota] nvarchar,
    PRIMARY KEY ([OtviraniID])
);
CREATE TABLE [Podskupiny] (
    [PodskupinaID] uniqueidentifier NOT NULL,
    [Klic] nvarchar,
    [Nazev] nvarchar,
    PRIMARY KEY ([PodskupinaID])
);
CREATE TABLE [Podskupiny2Zakaznici] (
    [Podskupiny2ZakazniciID] uniqueidentifier NOT NULL,
    [Podskupina] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    PRIMARY KEY ([Podskupiny2ZakazniciID]),
    FOREIGN KEY ([Podskupina]) REFERENCES [PodskupinySkupin] ([PodskupinySkupinID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [PodskupinySkupin] (
    [PodskupinySkupinID] uniqueidentifier NOT NULL,
    [Skupina] uniqueidentifier NOT NULL,
    [Podskupina] uniqueidentifier NOT NULL,
    [Poznamka] nvarchar,
    [TimeStmp] datetime NOT NULL,
    PRIMARY KEY ([PodskupinySkupinID]),
    FOREIGN KEY ([Podskupina]) REFERENCES [Podskupiny] ([PodskupinaID]),
    FOREIGN KEY ([Skupina]) REFERENCES [Skupiny] ([SkupinaID])
);
CREATE TABLE [Polodrazky] (
    [PolodrazkaID] uniqueidentifier NOT NULL,
    [Hodnota] nvarchar,
    PRIMARY KEY ([PolodrazkaID])
);
CREATE TABLE [Pozice] (
    [PoziceID] uniqueidentifier NOT NULL,
    [Hodnota] nvarchar,
    PRIMARY KEY ([PoziceID])
);
CREATE TABLE [PoziceZakazekDataZmeny] (
    [PoziceZakazekDataZmenyID] uniqueidentifier NOT NULL,
    [PoziceZakazek] uniqueidentifier NOT NULL,
    [Vstup] int NOT NULL,
    [Hodnota] uniqueidentifier,
    [HodnotaVal] nvarchar,
    PRIMARY KEY ([PoziceZakazekDataZmenyID]),
    FOREIGN KEY ([PoziceZakazek]) REFERENCES [PoziceZakazek] ([PoziceZakazkyID])
);
CREATE TABLE [PoziceZakazekRozmeryZmeny] (
    [PoziceZakazekRozmeryZmenyID] uniqueidentifier NOT NULL,
    [Hodnota] decimal(18,4) NOT NULL,
    PRIMARY KEY ([PoziceZakazekRozmeryZmenyID])
);
CREATE TABLE [ProfiloveSystemy] (
    [ProfilovySystemID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    [Oznaceni] int NOT NULL,
    [Material] uniqueidentifier NOT NULL,
    [Vule] uniqueidentifier NOT NULL,
    [Osa] uniqueidentifier NOT NULL,
    [Nalehavka] uniqueidentifier NOT NULL,
    [Polodrazka] uniqueidentifier NOT NULL,
    PRIMARY KEY ([ProfilovySystemID]),
    FOREIGN KEY ([Material]) REFERENCES [Materialy] ([MaterialID]),
    FOREIGN KEY ([Nalehavka]) REFERENCES [Nalehavky] ([NalehavkaID]),
    FOREIGN KEY ([Osa]) REFERENCES [Osy] ([OsaID]),
    FOREIGN KEY ([Polodrazka]) REFERENCES [Polodrazky] ([PolodrazkaID]),
    FOREIGN KEY ([Vule]) REFERENCES [Vule] ([VuleID])
);
CREATE TABLE [RabatoveSkupiny] (
    [RabatovaSkupinaID] uniqueidentifier NOT NULL,
    [Oznaceni] nvarchar,
    [Rabat] decimal(18,4) NOT NULL,
    PRIMARY KEY ([RabatovaSkupinaID])
);
CREATE TABLE [RozmeryPoziceZakazek] (
    [RozmerPoziceZakazkyID] uniqueidentifier NOT NULL,
    [PoziceZakazky] uniqueidentifier NOT NULL,
    [PoradiKridla] smallint NOT NULL,
    [Rozmer1] decimal(18,4),
    [Rozmer2] decimal(18,4),
    [Rozmer3] decimal(18,4),
    [Rozmer4] decimal(18,4),
    [Rozmer5] decimal(18,4),
    [Rozmer6] decimal(18,4),
    [Rozmer7] decimal(18,4),
    [Rozmer8] decimal(18,4),
    PRIMARY KEY ([RozmerPoziceZakazkyID]),
    FOREIGN KEY ([PoziceZakazky]) REFERENCES [PoziceZakazek] ([PoziceZakazkyID])
);
CREATE TABLE [Sestavy] (
    [SestavaID] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [Klic] nvarchar,
    [Nazev] nvarchar,
    [Komentar] nvarchar,
    [PocetKridel] int NOT NULL,
    [TypSestavy] uniqueidentifier NOT NULL,
    [Zalamovani] uniqueidentifier NOT NULL,
    [Model] uniqueidentifier NOT NULL,
    [Sablona] bit NOT NULL,
    [Hlaseni] nvarchar,
    PRIMARY KEY ([SestavaID]),
    FOREIGN KEY ([Model]) REFERENCES [Modely] ([ModelID]),
    FOREIGN KEY ([TypSestavy]) REFERENCES [TypySestav] ([TypSestavyID]),
    FOREIGN KEY ([Zalamovani]) REFERENCES [Zalamovani] ([ZalamovaniID])
);
CREATE TABLE [Skupiny] (
    [SkupinaID] uniqueidentifier NOT NULL,
    [Klic] nvarchar,
    [Nazev] nvarchar,
    [TypOtvirky] uniqueidentifier,
    [Klika] bit NOT NULL,
    [Tvar] uniqueidentifier,
    [UmisteniKliky] int NOT NULL,
    [Poznamka] nvarchar,
    [Hlaseni] nvarchar,
    PRIMARY KEY ([SkupinaID]),
    FOREIGN KEY ([Tvar]) REFERENCES [TvaryAliasy] ([TvarID]),
    FOREIGN KEY ([TypOtvirky]) REFERENCES [TypyOtvirky] ([TypOtvirkyID])
);
CREATE TABLE [Skupiny2Sestavy] (
    [Skupina2SestavaID] uniqueidentifier NOT NULL,
    [Skupina] uniqueidentifier NOT NULL,
    [Sestava] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [PoradiKridla] tinyint NOT NULL,
    PRIMARY KEY ([Skupina2SestavaID]),
    FOREIGN KEY ([Sestava]) REFERENCES [Sestavy] ([SestavaID]),
    FOREIGN KEY ([Skupina]) REFERENCES [Skupiny] ([SkupinaID])
);
CREATE TABLE [Tvary] (
    [TvarID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    [R1alias] nvarchar,
    [R2alias] nvarchar,
    [R3alias] nvarchar,
    [R4alias] nvarchar,
    [R5alias] nvarchar,
    [Obr] blob,
    PRIMARY KEY ([TvarID])
);
CREATE TABLE [TvaryAliasy] (
    [TvarID] uniqueidentifier NOT NULL,
    [InternalDataID] int NOT NULL,
    [R1alias] nvarchar,
    [R2alias] nvarchar,
    [R3alias] nvarchar,
    [R4alias] nvarchar,
    [R5alias] nvarchar,
    [R6alias] nvarchar,
    [R7alias] nvarchar,
    [R8alias] nvarchar,
    [Nazev] nvarchar,
    [Obr] blob,
    PRIMARY KEY ([TvarID])
);
CREATE TABLE [TvaryLimitRozmery] (
    [TvarLimitRozmerID] uniqueidentifier NOT NULL,
    [Skupina] uniqueidentifier NOT NULL,
    [Rozmer] smallint NOT NULL,
    [MinHodnota] decimal(18,4),
    [MaxHodnota] decimal(18,4),
    PRIMARY KEY ([TvarLimitRozmerID]),
    FOREIGN KEY ([Skupina]) REFERENCES [Skupiny] ([SkupinaID])
);
CREATE TABLE [TypAdresy] (
    [TypAdresyID] tinyint NOT NULL,
    [Popis] nvarchar,
    [Platne] bit NOT NULL,
    PRIMARY KEY ([TypAdresyID])
);
CREATE TABLE [TypyOtvirky] (
    [TypOtvirkyID] uniqueidentifier NOT NULL,
    [Kod] nvarchar,
    [Obr] blob,
    PRIMARY KEY ([TypOtvirkyID])
);
CREATE TABLE [TypySestav] (
    [TypSestavyID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    PRIMARY KEY ([TypSestavyID])
);
CREATE TABLE [Uzivatele] (
    [UzivatelID] uniqueidentifier NOT NULL,
    [Jmeno] nvarchar,
    [Prijmeni] nvarchar,
    [PrihlasovaciJmeno] nvarchar,
    [Heslo] nvarchar,
    [Opravneni] int NOT NULL,
    [Aktivni] bit NOT NULL,
    [Email] nvarchar,
    [Telefon] nvarchar,
    [Adresa] uniqueidentifier NOT NULL,
    [Administrator] bit NOT NULL,
    [VazbaNaAD] bit NOT NULL,
    [AnyDeskId] nvarchar,
    [Pobocka] nvarchar,
    [Upo] nvarchar,
    [Prostredi] nvarchar,
    PRIMARY KEY ([UzivatelID])
);
CREATE TABLE [Uzivatele2Zakaznici] (
    [Uzivatele2ZakazniciID] uniqueidentifier NOT NULL,
    [Uzivatel] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    PRIMARY KEY ([Uzivatele2ZakazniciID]),
    FOREIGN KEY ([Uzivatel]) REFERENCES [Uzivatele] ([UzivatelID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [Varianty] (
    [VariantaID] uniqueidentifier NOT NULL,
    [Klic] nvarchar,
    [Nazev] nvarchar,
    [Poznamka] nvarchar,
    PRIMARY KEY ([VariantaID])
);
CREATE TABLE [Varianty2Kliky] (
    [Varianty2KlikyID] uniqueidentifier NOT NULL,
    [Varianta] uniqueidentifier NOT NULL,
    PRIMARY KEY ([Varianty2KlikyID]),
    FOREIGN KEY ([Varianta]) REFERENCES [Varianty] ([VariantaID])
);
CREATE TABLE [VariantyKliky2Skupiny] (
    [VariantyKliky2SkupinyID] uniqueidentifier NOT NULL,
    [VariantaKliky] uniqueidentifier NOT NULL,
    [Skupina] uniqueidentifier NOT NULL,
    [Vychozi] bit NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    PRIMARY KEY ([VariantyKliky2SkupinyID]),
    FOREIGN KEY ([Skupina]) REFERENCES [Skupiny] ([SkupinaID]),
    FOREIGN KEY ([VariantaKliky]) REFERENCES [Varianty2Kliky] ([Varianty2KlikyID])
);
CREATE TABLE [VariantyPodskupinySkupin] (
    [VariantyPodskupinySkupinID] uniqueidentifier NOT NULL,
    [PodskupinaSkupinID] uniqueidentifier NOT NULL,
    [Varianta] uniqueidentifier NOT NULL,
    [Aktivni] bit NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    PRIMARY KEY ([VariantyPodskupinySkupinID]),
    FOREIGN KEY ([PodskupinaSkupinID]) REFERENCES [PodskupinySkupin] ([PodskupinySkupinID]),
    FOREIGN KEY ([Varianta]) REFERENCES [Varianty] ([VariantaID])
);
CREATE TABLE [Vlastnosti] (
    [VlastnostID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    [Typ] int,
    PRIMARY KEY ([VlastnostID])
);
CREATE TABLE [Vlastnosti2HotoveSestavy] (
    [Vlastnosti2HotoveSestavyID] uniqueidentifier NOT NULL,
    [HotovaSestava] uniqueidentifier NOT NULL,
    [Vlastnost] uniqueidentifier NOT NULL,
    [Hodnota] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    PRIMARY KEY ([Vlastnosti2HotoveSestavyID]),
    FOREIGN KEY ([HotovaSestava]) REFERENCES [HotoveSestavy] ([HotovaSestavaID]),
    FOREIGN KEY ([Vlastnost]) REFERENCES [Vlastnosti] ([VlastnostID])
);
CREATE TABLE [Vlastnosti2PodskupinySkupin] (
    [Vlastnosti2PodskupinySkupinID] uniqueidentifier NOT NULL,
    [PodskupinaSkupiny] uniqueidentifier NOT NULL,
    [Vlastnost] uniqueidentifier NOT NULL,
    [HodnotaVlastnosti] uniqueidentifier NOT NULL,
    PRIMARY KEY ([Vlastnosti2PodskupinySkupinID]),
    FOREIGN KEY ([PodskupinaSkupiny]) REFERENCES [PodskupinySkupin] ([PodskupinySkupinID]),
    FOREIGN KEY ([Vlastnost]) REFERENCES [Vlastnosti] ([VlastnostID])
);
CREATE TABLE [Vlastnosti2PoziceZakazek] (
    [Vlastnost2PoziceZakazkyID] uniqueidentifier NOT NULL,
    [PoziceZakazky] uniqueidentifier NOT NULL,
    [Vlastnost] uniqueidentifier NOT NULL,
    [Hodnota] uniqueidentifier NOT NULL,
    PRIMARY KEY ([Vlastnost2PoziceZakazkyID]),
    FOREIGN KEY ([Vlastnost]) REFERENCES [Vlastnosti] ([VlastnostID]),
    FOREIGN KEY ([PoziceZakazky]) REFERENCES [PoziceZakazek] ([PoziceZakazkyID])
);
CREATE TABLE [Vlastnosti2Varianty] (
    [Vlastnosti2VariantyID] uniqueidentifier NOT NULL,
    [Varianta] uniqueidentifier NOT NULL,
    [Vlastnost] uniqueidentifier NOT NULL,
    [HodnotaVlastnosti] uniqueidentifier NOT NULL,
    PRIMARY KEY ([Vlastnosti2VariantyID]),
    FOREIGN KEY ([Varianta]) REFERENCES [Varianty] ([VariantaID]),
    FOREIGN KEY ([Vlastnost]) REFERENCES [Vlastnosti] ([VlastnostID])
);
CREATE TABLE [VlastnostiVycet] (
    [VlastnostiVycetID] uniqueidentifier NOT NULL,
    [Vlastnost] uniqueidentifier NOT NULL,
    [Hodnota] nvarchar,
    PRIMARY KEY ([VlastnostiVycetID]),
    FOREIGN KEY ([Vlastnost]) REFERENCES [Vlastnosti] ([VlastnostID])
);
CREATE TABLE [Vule] (
    [VuleID] uniqueidentifier NOT NULL,
    [Hodnota] int NOT NULL,
    PRIMARY KEY ([VuleID])
);
CREATE TABLE [Zakazky] (
    [ZakazkaID] uniqueidentifier NOT NULL,
    [Oznaceni] nvarchar,
    [DatumDodani] datetime NOT NULL,
    [DatumVytvoreni] datetime NOT NULL,
    [Cena] decimal(18,4),
    [ProfilovySystem] uniqueidentifier NOT NULL,
    [Poznamka] nvarchar,
    [Zakaznik] uniqueidentifier NOT NULL,
    [Osoba] uniqueidentifier NOT NULL,
    [Prepocteno] bit NOT NULL,
    PRIMARY KEY ([ZakazkaID]),
    FOREIGN KEY ([ProfilovySystem]) REFERENCES [ProfiloveSystemy] ([ProfilovySystemID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [Zakaznici] (
    [ZakaznikID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    [CisloOdberatele] int,
    [ICO] nvarchar,
    [DIC] nvarchar,
    PRIMARY KEY ([ZakaznikID])
);
CREATE TABLE [Zakaznici2Varianty] (
    [Zakaznici2VariantyID] uniqueidentifier NOT NULL,
    [Varianta] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    PRIMARY KEY ([Zakaznici2VariantyID]),
    FOREIGN KEY ([Varianta]) REFERENCES [Varianty] ([VariantaID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [Zalamovani] (
    [ZalamovaniID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    PRIMARY KEY ([ZalamovaniID])
);
CREATE TABLE [Zeme] (
    [ZemeID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    PRIMARY KEY ([ZemeID])
);
CREATE TABLE [RabatoveSkupiny2Zakaznici] (
    [RabatovaSkupina2ZakaznikID] uniqueidentifier NOT NULL,
    [RabatovaSkupina] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [Rabat] decimal(18,4) NOT NULL,
    PRIMARY KEY ([RabatovaSkupina2ZakaznikID]),
    FOREIGN KEY ([RabatovaSkupina]) REFERENCES [RabatoveSkupiny] ([RabatovaSkupinaID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [NettoCeny] (
    [NettoCenyID] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [OznaceniDilu] nvarchar,
    [Cena] decimal(18,4) NOT NULL,
    [Nazev] nvarchar,
    PRIMARY KEY ([NettoCenyID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [PoziceZakazekKliky] (
    [PoziceZakazkyKlikaID] uniqueidentifier NOT NULL,
    [PoziceZakazky] uniqueidentifier NOT NULL,
    [Kridlo] integer NOT NULL,
    [Klika] uniqueidentifier NOT NULL,
    PRIMARY KEY ([PoziceZakazkyKlikaID]),
    FOREIGN KEY ([Klika]) REFERENCES [Varianty2Kliky] ([Varianty2KlikyID]),
    FOREIGN KEY ([PoziceZakazky]) REFERENCES [PoziceZakazek] ([PoziceZakazkyID])
);
CREATE TABLE [Zavery] (
    [ZaveryID] uniqueidentifier NOT NULL,
    [Skupina] uniqueidentifier NOT NULL,
    [Dil] uniqueidentifier NOT NULL,
    [Podskupina] uniqueidentifier NOT NULL,
    [Mnozstvi] int NOT NULL,
    [Varianta] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    PRIMARY KEY ([ZaveryID]),
    FOREIGN KEY ([Skupina]) REFERENCES [Skupiny] ([SkupinaID]),
    FOREIGN KEY ([Dil]) REFERENCES [Dily] ([DilID])
);
CREATE TABLE [Doplnky] (
    [DoplnkyID] uniqueidentifier NOT NULL,
    [Dil] uniqueidentifier NOT NULL,
    [TypDoplnku] int NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [Varianta] uniqueidentifier NOT NULL,
    PRIMARY KEY ([DoplnkyID]),
    FOREIGN KEY ([Varianta]) REFERENCES [Varianty] ([VariantaID]),
    FOREIGN KEY ([Dil]) REFERENCES [Dily] ([DilID])
);
CREATE TABLE [Doprava] (
    [DopravaID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    PRIMARY KEY ([DopravaID])
);
CREATE TABLE [ObjednaciMista] (
    [ObjednaciMistoID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    [ICO] nvarchar,
    [DIC] nvarchar,
    [Ulice] nvarchar,
    [Mesto] nvarchar,
    [PSC] nvarchar,
    PRIMARY KEY ([ObjednaciMistoID])
);
CREATE TABLE [Dily2SadyDilu] (
    [Dil2SadaDiluID] uniqueidentifier NOT NULL,
    [SadaDilu] uniqueidentifier NOT NULL,
    [Dil] uniqueidentifier NOT NULL,
    [Pocet] int NOT NULL,
    PRIMARY KEY ([Dil2SadaDiluID]),
    FOREIGN KEY ([SadaDilu]) REFERENCES [SadyDilu] ([SadaDiluID]),
    FOREIGN KEY ([Dil]) REFERENCES [Dily] ([DilID])
);
CREATE TABLE [SadyDilu] (
    [SadaDiluID] uniqueidentifier NOT NULL,
    [Nazev] nvarchar,
    [Zakaznik] uniqueidentifier NOT NULL,
    PRIMARY KEY ([SadaDiluID])
);
CREATE TABLE [Barvy2Zakaznici] (
    [Barvy2ZakazniciID] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [Barva] uniqueidentifier NOT NULL,
    PRIMARY KEY ([Barvy2ZakazniciID]),
    FOREIGN KEY ([Barva]) REFERENCES [Barvy] ([BarvaID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [Dorny2Zakaznici] (
    [Dorny2Zakaznici1] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [Dorn] uniqueidentifier NOT NULL,
    PRIMARY KEY ([Dorny2Zakaznici1]),
    FOREIGN KEY ([Dorn]) REFERENCES [Dorny] ([DornID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [HotoveSestavy2Zakaznici] (
    [HotoveSestavy2ZakazniciID] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [HotovaSestava] uniqueidentifier NOT NULL,
    PRIMARY KEY ([HotoveSestavy2ZakazniciID]),
    FOREIGN KEY ([HotovaSestava]) REFERENCES [HotoveSestavy] ([HotovaSestavaID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [ProfiloveSystemy2Zakaznici] (
    [ProfilovaSystemy2ZakazniciID] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [ProfilovySystem] uniqueidentifier NOT NULL,
    PRIMARY KEY ([ProfilovaSystemy2ZakazniciID]),
    FOREIGN KEY ([ProfilovySystem]) REFERENCES [ProfiloveSystemy] ([ProfilovySystemID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [Texty] (
    [TextyID] uniqueidentifier NOT NULL,
    [Zkratka] nvarchar,
    [Text] nvarchar,
    [Zakaznik] uniqueidentifier NOT NULL,
    PRIMARY KEY ([TextyID])
);
CREATE TABLE [OblibenePolozky] (
    [OblibenaPolozkaID] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [Dil] uniqueidentifier NOT NULL,
    PRIMARY KEY ([OblibenaPolozkaID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID]),
    FOREIGN KEY ([Dil]) REFERENCES [Dily] ([DilID])
);
CREATE TABLE [DefaultPoziceZakazek2Zakaznici] (
    [DefaultPoziceZakazek2ZakazniciID] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [HotovaSestava] uniqueidentifier NOT NULL,
    [Otvirani] uniqueidentifier NOT NULL,
    [SmerOtvirani] smallint NOT NULL,
    [Mnozstvi] int NOT NULL,
    [Dorn] uniqueidentifier NOT NULL,
    [Barva] uniqueidentifier NOT NULL,
    [Zamykatelny] bit NOT NULL,
    [Krytky] bit NOT NULL,
    [Klika] bit NOT NULL,
    [KlikaID] uniqueidentifier NOT NULL,
    [ProfilovySystem] uniqueidentifier NOT NULL,
    [ObjednaciMisto] uniqueidentifier NOT NULL,
    [Doprava] uniqueidentifier NOT NULL,
    [DodaciMisto] uniqueidentifier NOT NULL,
    [VolitelnyText] uniqueidentifier NOT NULL,
    [TypSestavy] uniqueidentifier NOT NULL,
    PRIMARY KEY ([DefaultPoziceZakazek2ZakazniciID]),
    FOREIGN KEY ([DodaciMisto]) REFERENCES [Adresy] ([AdresaID]),
    FOREIGN KEY ([Barva]) REFERENCES [Barvy] ([BarvaID]),
    FOREIGN KEY ([Doprava]) REFERENCES [Doprava] ([DopravaID]),
    FOREIGN KEY ([Dorn]) REFERENCES [Dorny] ([DornID]),
    FOREIGN KEY ([HotovaSestava]) REFERENCES [HotoveSestavy] ([HotovaSestavaID]),
    FOREIGN KEY ([ObjednaciMisto]) REFERENCES [ObjednaciMista] ([ObjednaciMistoID]),
    FOREIGN KEY ([Otvirani]) REFERENCES [Otvirani] ([OtviraniID]),
    FOREIGN KEY ([ProfilovySystem]) REFERENCES [ProfiloveSystemy] ([ProfilovySystemID])
);
CREATE TABLE [Objednavky] (
    [ObjednavkaID] uniqueidentifier NOT NULL,
    [Oznaceni] nvarchar,
    [TerminDodani] datetime NOT NULL,
    [DatumVytvoreni] datetime NOT NULL,
    [ObjednaciMisto] uniqueidentifier NOT NULL,
    [DodaciMisto] uniqueidentifier NOT NULL,
    [Doprava] uniqueidentifier NOT NULL,
    [Osoba] uniqueidentifier NOT NULL,
    [Poznamka] nvarchar,
    [Zakaznik] uniqueidentifier NOT NULL,
    [VolitelnyText] uniqueidentifier NOT NULL,
    [PoradoveCislo] int NOT NULL,
    [PoradoveCisloZakaznika] int NOT NULL,
    [Cena] decimal(18,4),
    PRIMARY KEY ([ObjednavkaID]),
    FOREIGN KEY ([DodaciMisto]) REFERENCES [Adresy] ([AdresaID]),
    FOREIGN KEY ([Doprava]) REFERENCES [Doprava] ([DopravaID]),
    FOREIGN KEY ([ObjednaciMisto]) REFERENCES [ObjednaciMista] ([ObjednaciMistoID]),
    FOREIGN KEY ([VolitelnyText]) REFERENCES [Texty] ([TextyID]),
    FOREIGN KEY ([Osoba]) REFERENCES [Uzivatele] ([UzivatelID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [SadyDilu2Objednavky] (
    [SadyDilu2ObjednavkyID] uniqueidentifier NOT NULL,
    [Objednavka] uniqueidentifier NOT NULL,
    [SadaDilu] uniqueidentifier NOT NULL,
    [Pocet] smallint NOT NULL,
    PRIMARY KEY ([SadyDilu2ObjednavkyID]),
    FOREIGN KEY ([Objednavka]) REFERENCES [Objednavky] ([ObjednavkaID]),
    FOREIGN KEY ([SadaDilu]) REFERENCES [SadyDilu] ([SadaDiluID])
);
CREATE TABLE [Zakazky2Objednavky] (
    [Zakazky2ObjednavkyID] uniqueidentifier NOT NULL,
    [Objednavka] uniqueidentifier NOT NULL,
    [Zakazka] uniqueidentifier NOT NULL,
    PRIMARY KEY ([Zakazky2ObjednavkyID]),
    FOREIGN KEY ([Objednavka]) REFERENCES [Objednavky] ([ObjednavkaID]),
    FOREIGN KEY ([Zakazka]) REFERENCES [Zakazky] ([ZakazkaID])
);
CREATE TABLE [VlastnostiHotoveSestavyPozice] (
    [VlastnostiHotoveSestavyPoziceID] uniqueidentifier NOT NULL,
    [Pozice] uniqueidentifier NOT NULL,
    [Vlastnost] uniqueidentifier NOT NULL,
    [Hodnota] uniqueidentifier NOT NULL,
    PRIMARY KEY ([VlastnostiHotoveSestavyPoziceID]),
    FOREIGN KEY ([Hodnota]) REFERENCES [HodnotyVlastnosti] ([HodnotaVlastnostiID]),
    FOREIGN KEY ([Vlastnost]) REFERENCES [Vlastnosti] ([VlastnostID]),
    FOREIGN KEY ([Pozice]) REFERENCES [PoziceZakazek] ([PoziceZakazkyID])
);
CREATE TABLE [PoziceZakazek] (
    [PoziceZakazkyID] uniqueidentifier NOT NULL,
    [Zakazka] uniqueidentifier NOT NULL,
    [Oznaceni] nvarchar,
    [Poznamka] nvarchar,
    [HotovaSestava] uniqueidentifier NOT NULL,
    [Otvirani] uniqueidentifier NOT NULL,
    [SmerOtvirani] smallint NOT NULL,
    [Mnozstvi] int NOT NULL,
    [Dorn] uniqueidentifier NOT NULL,
    [Barva] uniqueidentifier NOT NULL,
    [Zamykatelny] bit NOT NULL,
    [Krytky] bit NOT NULL,
    [Klika] bit NOT NULL,
    [KlikaID] uniqueidentifier NOT NULL,
    [Cena] decimal(18,4),
    [DatumVytvoreni] datetime NOT NULL,
    [TypSestavy] uniqueidentifier NOT NULL,
    PRIMARY KEY ([PoziceZakazkyID]),
    FOREIGN KEY ([Barva]) REFERENCES [Barvy] ([BarvaID]),
    FOREIGN KEY ([HotovaSestava]) REFERENCES [HotoveSestavy] ([HotovaSestavaID]),
    FOREIGN KEY ([Otvirani]) REFERENCES [Otvirani] ([OtviraniID]),
    FOREIGN KEY ([Zakazka]) REFERENCES [Zakazky] ([ZakazkaID])
);
CREATE TABLE [VychoziHodnoty] (
    [VychoziHodnotaID] uniqueidentifier NOT NULL,
    [Zakaznik] uniqueidentifier NOT NULL,
    [TypSestavy] uniqueidentifier NOT NULL,
    [HotovaSestava] uniqueidentifier NOT NULL,
    [Dorn] uniqueidentifier,
    [Klika] uniqueidentifier,
    PRIMARY KEY ([VychoziHodnotaID]),
    FOREIGN KEY ([HotovaSestava]) REFERENCES [HotoveSestavy] ([HotovaSestavaID]),
    FOREIGN KEY ([TypSestavy]) REFERENCES [TypySestav] ([TypSestavyID]),
    FOREIGN KEY ([Zakaznik]) REFERENCES [Zakaznici] ([ZakaznikID])
);
CREATE TABLE [PoziceZakazekDorny] (
    [PoziceZakazkyDornID] uniqueidentifier NOT NULL,
    [PoziceZakazky] uniqueidentifier NOT NULL,
    [Kridlo] smallint NOT NULL,
    [Dorn] uniqueidentifier NOT NULL,
    PRIMARY KEY ([PoziceZakazkyDornID]),
    FOREIGN KEY ([Dorn]) REFERENCES [Dorny] ([DornID]),
    FOREIGN KEY ([PoziceZakazky]) REFERENCES [PoziceZakazek] ([PoziceZakazkyID])
);
CREATE TABLE [Zamykatelnost] (
    [ZamykatelnostID] uniqueidentifier NOT NULL,
    [Hodnota] bit NOT NULL,
    PRIMARY KEY ([ZamykatelnostID])
);
CREATE TABLE [Jednotky] (
    [JednotkaID] uniqueidentifier NOT NULL,
    [Zkratka] nvarchar,
    [CeleCislo] bit NOT NULL,
    PRIMARY KEY ([JednotkaID])
);
CREATE TABLE [SumarDiluZakazky] (
    [DilZakazkyID] uniqueidentifier NOT NULL,
    [Zakazka] uniqueidentifier NOT NULL,
    [Dil] uniqueidentifier NOT NULL,
    [Oznaceni] nvarchar,
    [Nazev] nvarchar,
    [Mnozstvi] decimal(18,4) NOT NULL,
    [Cena] decimal(18,4) NOT NULL,
    [CenaCelkem] decimal(18,4) NOT NULL,
    [CisloSkupiny] nvarchar,
    [CisloPodskupiny] nvarchar,
    PRIMARY KEY ([DilZakazkyID]),
    FOREIGN KEY ([Zakazka]) REFERENCES [Zakazky] ([ZakazkaID]),
    FOREIGN KEY ([Dil]) REFERENCES [Dily] ([DilID])
);
CREATE TABLE [Dily] (
    [DilID] uniqueidentifier NOT NULL,
    [Oznaceni] nvarchar,
    [Nazev] nvarchar,
    [RabatovaSkupina] uniqueidentifier,
    [Cena] decimal(18,4) NOT NULL,
    [Druh] uniqueidentifier,
    [Mnozstvi] decimal(18,4),
    [MernaJednotka] nvarchar,
    [Hmotnost] decimal(18,4) NOT NULL,
    [Jednotka] uniqueidentifier NOT NULL,
    PRIMARY KEY ([DilID]),
    FOREIGN KEY ([Jednotka]) REFERENCES [Jednotky] ([JednotkaID])
);
CREATE TABLE [Dily2Objednavky] (
    [Dily2ObjednavkyID] uniqueidentifier NOT NULL,
    [Objednavka] uniqueidentifier NOT NULL,
    [Dil] uniqueidentifier NOT NULL,
    [PocetDilu] decimal(18,4) NOT NULL,
    [CenaRabat] decimal(18,4),
    PRIMARY KEY ([Dily2ObjednavkyID]),
    FOREIGN KEY ([Dil]) REFERENCES [Dily] ([DilID]),
    FOREIGN KEY ([Objednavka]) REFERENCES [Objednavky] ([ObjednavkaID])
);
CREATE TABLE [Dily2Zakazky] (
    [Dily2ZakazkyID] uniqueidentifier NOT NULL,
    [Zakazka] uniqueidentifier NOT NULL,
    [Dil] uniqueidentifier NOT NULL,
    [Oznaceni] nvarchar,
    [Nazev] nvarchar,
    [Mnozstvi] decimal(18,4) NOT NULL,
    [Cena] decimal(18,4) NOT NULL,
    [CisloSkupiny] nvarchar,
    [CisloPodskupiny] nvarchar,
    PRIMARY KEY ([Dily2ZakazkyID]),
    FOREIGN KEY ([Dil]) REFERENCES [Dily] ([DilID]),
    FOREIGN KEY ([Zakazka]) REFERENCES [Zakazky] ([ZakazkaID])
);
CREATE TABLE [HotoveSestavy2Materialy] (
    [HotoveSestavy2MaterialyID] uniqueidentifier NOT NULL,
    [HotovaSestava] uniqueidentifier NOT NULL,
    [Material] uniqueidentifier NOT NULL,
    [AssignValue] bit NOT NULL,
    PRIMARY KEY ([HotoveSestavy2MaterialyID]),
    FOREIGN KEY ([HotovaSestava]) REFERENCES [HotoveSestavy] ([HotovaSestavaID]),
    FOREIGN KEY ([Material]) REFERENCES [Materialy] ([MaterialID])
);
CREATE TABLE [Dily2Varianty] (
    [Dily2VariantyID] uniqueidentifier NOT NULL,
    [Varianta] uniqueidentifier NOT NULL,
    [Dil] uniqueidentifier NOT NULL,
    [TimeStmp] datetime NOT NULL,
    [Mnozstvi] decimal(18,4) NOT NULL,
    PRIMARY KEY ([Dily2VariantyID]),
    FOREIGN KEY ([Dil]) REFERENCES [Dily] ([DilID]),
    FOREIGN KEY ([Varianta]) REFERENCES [Varianty] ([VariantaID])
);
CREATE TABLE [DilyPozice] (
    [DilPoziceID] uniqueidentifier NOT NULL,
    [PoziceZakazky] uniqueidentifier NOT NULL,
    [Dil] uniqueidentifier NOT NULL,
    [Oznaceni] nvarchar,
    [Nazev] nvarchar,
    [Mnozstvi] decimal(18,4) NOT NULL,
    [Cena] decimal(18,4) NOT NULL,
    [CisloSkupiny] nvarchar,
    [CisloPodskupiny] nvarchar,
    [Kridlo] smallint NOT NULL,
    [MnozstviVL] decimal(18,4) NOT NULL,
    PRIMARY KEY ([DilPoziceID]),
    FOREIGN KEY ([PoziceZakazky]) REFERENCES [PoziceZakazek] ([PoziceZakazkyID])
);
CREATE VIEW [vw_DataPodskupinyHodnoty] AS
SELECT vps.[VariantyPodskupinySkupinID] AS [VariantaPodskupinyID], ps.[Podskupina], vps.[Varianta], vv.[Vlastnost], vv.[HodnotaVlastnosti], NULL AS [TypVlastnosti], hv.[Hodnota]
FROM [VariantyPodskupinySkupin] vps
JOIN [PodskupinySkupin] ps ON ps.[PodskupinySkupinID] = vps.[PodskupinaSkupinID]
JOIN [Vlastnosti2Varianty] vv ON vv.[Varianta] = vps.[Varianta]
LEFT JOIN [HodnotyVlastnosti] hv ON hv.[HodnotaVlastnostiID] = vv.[HodnotaVlastnosti];
CREATE VIEW [vw_DataPropHotoveSestavyHodnoty] AS
SELECT vh.[Vlastnosti2HotoveSestavyID], vh.[HotovaSestava], vh.[Vlastnost] AS [VlastnostID], vh.[Hodnota] AS [HodnotaVlastnosti], v.[Nazev], v.[Typ],
       hv.[Hodnota], vh.[Vlastnost], vh.[Zakaznik],
       COALESCE(ps.[Skupina], '00000000-0000-0000-0000-000000000000') AS [Skupina], COALESCE(ps.[Podskupina], '00000000-0000-0000-0000-000000000000') AS [Podskupina],
       v.[Nazev] AS [VlastnostName]
FROM [Vlastnosti2HotoveSestavy] vh
JOIN [Vlastnosti] v ON v.[VlastnostID] = vh.[Vlastnost]
LEFT JOIN [HodnotyVlastnosti] hv ON hv.[HodnotaVlastnostiID] = vh.[Hodnota]
-- the group and subgroup of the assembly through which the property comes to it (the first one, when several)
LEFT JOIN [PodskupinySkupin] ps ON ps.[PodskupinySkupinID] = (
    SELECT p.[PodskupinySkupinID] FROM [HotoveSestavy] h
    JOIN [Skupiny2Sestavy] ss ON ss.[Sestava] = h.[Sestava]
    JOIN [PodskupinySkupin] p ON p.[Skupina] = ss.[Skupina]
    JOIN [Vlastnosti2PodskupinySkupin] vp ON vp.[PodskupinaSkupiny] = p.[PodskupinySkupinID] AND vp.[Vlastnost] = vh.[Vlastnost]
    WHERE h.[HotovaSestavaID] = vh.[HotovaSestava] ORDER BY ss.[PoradiKridla], p.[TimeStmp] LIMIT 1);
CREATE VIEW [vw_DataPropPodskupinySkupinyHodnoty] AS
SELECT vp.[Vlastnosti2PodskupinySkupinID], vp.[PodskupinaSkupiny], vp.[Vlastnost], vp.[HodnotaVlastnosti], NULL AS [TypVlastnosti], hv.[Hodnota],
       v.[Nazev] AS [NazevVlastnosti], v.[Typ], ps.[Skupina] AS [ZavisejiciSkupina], ps.[Podskupina] AS [ZavisejiciPodskupina]
FROM [Vlastnosti2PodskupinySkupin] vp
JOIN [Vlastnosti] v ON v.[VlastnostID] = vp.[Vlastnost]
JOIN [PodskupinySkupin] ps ON ps.[PodskupinySkupinID] = vp.[PodskupinaSkupiny]
LEFT JOIN [HodnotyVlastnosti] hv ON hv.[HodnotaVlastnostiID] = vp.[HodnotaVlastnosti];
CREATE VIEW [vw_DataPropVariantyHodnoty] AS
SELECT vv.[Vlastnosti2VariantyID], vv.[Varianta], vv.[Vlastnost], vv.[HodnotaVlastnosti], NULL AS [TypVlastnosti], hv.[Hodnota],
       v.[Nazev] AS [NazevVlastnosti], v.[Typ]
FROM [Vlastnosti2Varianty] vv
JOIN [Vlastnosti] v ON v.[VlastnostID] = vv.[Vlastnost]
LEFT JOIN [HodnotyVlastnosti] hv ON hv.[HodnotaVlastnostiID] = vv.[HodnotaVlastnosti];
CREATE VIEW [vw_DataSkupinyHodnoty] AS
SELECT ps.[PodskupinySkupinID], ps.[Podskupina], ps.[Skupina], vp.[Vlastnost], vp.[HodnotaVlastnosti], NULL AS [TypVlastnosti], hv.[Hodnota]
FROM [PodskupinySkupin] ps
JOIN [Vlastnosti2PodskupinySkupin] vp ON vp.[PodskupinaSkupiny] = ps.[PodskupinySkupinID]
LEFT JOIN [HodnotyVlastnosti] hv ON hv.[HodnotaVlastnostiID] = vp.[HodnotaVlastnosti];
CREATE VIEW [vw_PodskupinySkupiny] AS
SELECT ps.[PodskupinySkupinID], ps.[Skupina], ps.[Podskupina], p.[Klic], p.[Nazev], ps.[Poznamka], ps.[TimeStmp]
FROM [PodskupinySkupin] ps
JOIN [Podskupiny] p ON p.[PodskupinaID] = ps.[Podskupina];
CREATE VIEW [vw_PoziceZakazek] AS
SELECT s.[Nazev], pz.[PoziceZakazkyID], pz.[Zakazka], pz.[Oznaceni], pz.[Poznamka], pz.[HotovaSestava], pz.[Otvirani], pz.[SmerOtvirani], pz.[Mnozstvi],
       pz.[Dorn], pz.[Barva], pz.[Zamykatelny], pz.[Krytky], pz.[Klika], pz.[KlikaID], pz.[Cena],
       hs.[Klic] AS [KlicHotoveSestavy], hs.[Nazev] AS [NazevHotoveSestavy], hs.[Sestava], b.[Nazev] AS [NazevBarvy], o.[Hodnota] AS [HodnotaOtvirani],
       pz.[DatumVytvoreni], pz.[TypSestavy]
FROM [PoziceZakazek] pz
JOIN [HotoveSestavy] hs ON hs.[HotovaSestavaID] = pz.[HotovaSestava]
LEFT JOIN [Sestavy] s ON s.[SestavaID] = hs.[Sestava]
LEFT JOIN [Barvy] b ON b.[BarvaID] = pz.[Barva]
LEFT JOIN [Otvirani] o ON o.[OtviraniID] = pz.[Otvirani];
CREATE VIEW [vw_SkupinySestav] AS
SELECT ss.[Skupina2SestavaID], ss.[Sestava], ss.[Skupina], s.[Klic], s.[Nazev], ss.[PoradiKridla]
FROM [Skupiny2Sestavy] ss
JOIN [Skupiny] s ON s.[SkupinaID] = ss.[Skupina];
CREATE VIEW [vw_Doplnky] AS
SELECT dp.[DoplnkyID], dp.[Dil], dp.[TypDoplnku], dp.[Zakaznik], dp.[Varianta], d.[Oznaceni] AS [DilOznaceni], d.[Nazev], v.[Klic] AS [VariantaKlic], v.[Nazev] AS [VariantaNazev]
FROM [Doplnky] dp
JOIN [Dily] d ON d.[DilID] = dp.[Dil]
LEFT JOIN [Varianty] v ON v.[VariantaID] = dp.[Varianta];
CREATE VIEW [vw_DataSadyDilu] AS
SELECT ds.[Dil2SadaDiluID], ds.[SadaDilu], ds.[Dil], ds.[Pocet], sd.[Nazev] AS [NazevSady], d.[Oznaceni] AS [OznaceniDilu], d.[Nazev] AS [NazevDilu]
FROM [Dily2SadyDilu] ds
JOIN [SadyDilu] sd ON sd.[SadaDiluID] = ds.[SadaDilu]
JOIN [Dily] d ON d.[DilID] = ds.[Dil];
CREATE VIEW [vw_DilyHodnoty] AS
SELECT d.[DilID], d.[Oznaceni], d.[Nazev], d.[RabatovaSkupina], d.[Cena], d.[Druh], d.[Mnozstvi], d.[MernaJednotka], d.[Hmotnost],
       dr.[Nazev] AS [DruhNazev], r.[Oznaceni] AS [RabatovaSkupinaOznaceni], r.[Rabat]
FROM [Dily] d
LEFT JOIN [Druh] dr ON dr.[DruhID] = d.[Druh]
LEFT JOIN [RabatoveSkupiny] r ON r.[RabatovaSkupinaID] = d.[RabatovaSkupina];
CREATE VIEW [vw_DataVariantyHodnoty] AS
SELECT dv.[Dily2VariantyID], dv.[Varianta], dv.[Dil], dv.[TimeStmp], dv.[Mnozstvi], da.[Vlastnost], da.[HodnotaVlastnosti], da.[DataVariantyID], hv.[Hodnota], NULL AS [TypVlastnosti]
FROM [Dily2Varianty] dv
JOIN [DataVarianty] da ON da.[DilVarianty] = dv.[Dily2VariantyID]
LEFT JOIN [HodnotyVlastnosti] hv ON hv.[HodnotaVlastnostiID] = da.[HodnotaVlastnosti];
-- Fixed lists that the program reads and has no window to fill: address types (0 = seat, as the code reads it), countries, units (the part window preselects the third, ks), lockability.
INSERT INTO [TypAdresy] ([TypAdresyID], [Popis], [Platne]) VALUES (0, 'Sídlo', 1), (1, 'Dodací adresa', 1);
INSERT INTO [Zeme] ([ZemeID], [Nazev]) VALUES ('b0000000-0000-0000-0000-000000000001', 'Česká republika'), ('b0000000-0000-0000-0000-000000000002', 'Slovenská republika');
INSERT INTO [Jednotky] ([JednotkaID], [Zkratka], [CeleCislo]) VALUES ('c0000000-0000-0000-0000-000000000001', 'ks', 1), ('c0000000-0000-0000-0000-000000000002', 'm', 0), ('c0000000-0000-0000-0000-000000000003', 'bm', 0), ('c0000000-0000-0000-0000-000000000004', 'kg', 0);
-- The shapes of SeldaNorDataEng (InternalDataEng.GetTvaryList, in its order) whose dimension aliases the program edits.
INSERT INTO [TvaryAliasy] ([TvarID], [InternalDataID], [Nazev]) VALUES ('35b8e1bb-93e2-4c58-9206-34bb2748fa35', 0, 'Obdélník'), ('f5dacd57-8809-4b1f-aafe-e90da6a2453c', 1, 'Kosoúhlý'), ('23b73384-67ca-4e6d-8a52-68dd37e49253', 2, 'Pravoúhlý trojúhelník'), ('bfe32850-bac2-4a4e-8f83-c4955f762bd0', 3, 'Trojúhelník'), ('4faaf7e9-9447-4ba0-9229-ddab47aa0a26', 4, 'Pětiúhelník'), ('2c22c958-32ce-4475-9cc7-4bbe11dc0ac3', 5, 'Oblouk'), ('5061ea10-f474-4326-b8b6-69b3e6e80bc4', 6, 'Segment'), ('ba125cad-2e45-419d-8416-56b4963e3844', 7, 'Půloblouk'), ('5c57a540-788f-4cfc-a2b9-5a39872a51e6', 8, 'Obdélník s rámem');
INSERT INTO [Zamykatelnost] ([ZamykatelnostID], [Hodnota]) VALUES ('d0000000-0000-0000-0000-000000000001', 1), ('d0000000-0000-0000-0000-000000000002', 0);
-- The native properties (Typ above 1000), one for each list that GetNativVlastnost reads; no window creates them.
INSERT INTO [Vlastnosti] ([VlastnostID], [Nazev], [Typ]) VALUES ('e0000000-0000-0000-0000-000000001001', 'Barvy', 1001), ('e0000000-0000-0000-0000-000000001002', 'Bezpečnosti', 1002), ('e0000000-0000-0000-0000-000000001003', 'Dorny', 1003), ('e0000000-0000-0000-0000-000000001004', 'Materiály', 1004), ('e0000000-0000-0000-0000-000000001005', 'Modely', 1005), ('e0000000-0000-0000-0000-000000001006', 'Naléhavky', 1006), ('e0000000-0000-0000-0000-000000001007', 'Opracování', 1007), ('e0000000-0000-0000-0000-000000001008', 'Osy', 1008), ('e0000000-0000-0000-0000-000000001009', 'Otvírání', 1009), ('e0000000-0000-0000-0000-000000001010', 'Polodrážky', 1010), ('e0000000-0000-0000-0000-000000001011', 'Pozice', 1011), ('e0000000-0000-0000-0000-000000001012', 'Vůle', 1012), ('e0000000-0000-0000-0000-000000001013', 'Zalamování', 1013), ('e0000000-0000-0000-0000-000000001014', 'Profilové systémy', 1014), ('e0000000-0000-0000-0000-000000001015', 'Zamykatelnost', 1015);
-- The first administrator (Opravneni 1 = UOpravneni.Administrator): login admin, password admin.
INSERT INTO [Uzivatele] ([UzivatelID], [Jmeno], [Prijmeni], [PrihlasovaciJmeno], [Heslo], [Opravneni], [Aktivni], [Email], [Telefon], [Adresa], [Administrator], [VazbaNaAD], [AnyDeskId], [Pobocka], [Upo], [Prostredi])
VALUES ('a0000000-0000-0000-0000-000000000001', 'Administrátor', 'Správce', 'admin', 'admin', 1, 1, NULL, NULL, '00000000-0000-0000-0000-000000000000', 1, 0, NULL, NULL, NULL, NULL);
