/*
 * Entity Framework context that connects through the SeldaNorEntities connection string and
 * exposes 96 DbSet properties, each for a different type. Entity classes of this namespace are
 * queried, added and saved through these sets. The model is not built from these classes by Code
 * First, because OnModelCreating throws, so the mapping has to come from the model metadata in the
 * connection string. PoziceZakazky, PoziceZakazkySkupina, PoziceZakazkyStore and
 * vw_PoziceZakazekEx have no DbSet here.
 */
namespace SelbeVan
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class SeldaNorEntities : DbContext
    {
        /// <summary>
        /// Uses the named connection string "SeldaNorEntities" from the application config. With the
        /// "name=" form, a missing entry makes Entity Framework throw instead of falling back to a
        /// database named by convention.
        /// </summary>
        public SeldaNorEntities()
            : base("name=SeldaNorEntities")
        {
        }
    
        /// <summary>
        /// Entity Framework calls this only when it has to build the model by Code First. When the
        /// connection string supplies model metadata, the call does not happen. Otherwise, the
        /// first use of the context, not its construction, throws here, because Entity Framework
        /// builds the model lazily on first use.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// DbContext assigns a set to each public DbSet property with a setter when the context is
        /// created, so these are not null. Being virtual, they can be overridden by a derived
        /// context or a test double. A context instance is not thread-safe and holds tracked
        /// entities, so each unit of work needs its own instance, disposed when done.
        /// </summary>
        public virtual DbSet<Adresy> Adresy { get; set; }
        public virtual DbSet<Barvy> Barvy { get; set; }
        public virtual DbSet<Bezpecnosti> Bezpecnosti { get; set; }
        public virtual DbSet<DataVarianty> DataVarianty { get; set; }
        public virtual DbSet<Dorny> Dorny { get; set; }
        public virtual DbSet<Druh> Druh { get; set; }
        public virtual DbSet<HodnotyVlastnosti> HodnotyVlastnosti { get; set; }
        public virtual DbSet<HotoveSestavy> HotoveSestavy { get; set; }
        /// <summary>
        /// Rows can also be added to the MapaRozmeryVlastnosti collection of a tracked
        /// PodskupinySkupin, and SaveChanges detects them there as new as well.
        /// </summary>
        public virtual DbSet<MapaRozmeryVlastnosti> MapaRozmeryVlastnosti { get; set; }
        public virtual DbSet<Materialy> Materialy { get; set; }
        public virtual DbSet<Modely> Modely { get; set; }
        public virtual DbSet<Nalehavky> Nalehavky { get; set; }
        public virtual DbSet<Opracovani> Opracovani { get; set; }
        public virtual DbSet<Osy> Osy { get; set; }
        public virtual DbSet<Otvirani> Otvirani { get; set; }
        public virtual DbSet<Podskupiny> Podskupiny { get; set; }
        public virtual DbSet<Podskupiny2Zakaznici> Podskupiny2Zakaznici { get; set; }
        public virtual DbSet<PodskupinySkupin> PodskupinySkupin { get; set; }
        public virtual DbSet<Polodrazky> Polodrazky { get; set; }
        public virtual DbSet<Pozice> Pozice { get; set; }
        public virtual DbSet<PoziceZakazekDataZmeny> PoziceZakazekDataZmeny { get; set; }
        public virtual DbSet<PoziceZakazekRozmeryZmeny> PoziceZakazekRozmeryZmeny { get; set; }
        public virtual DbSet<ProfiloveSystemy> ProfiloveSystemy { get; set; }
        public virtual DbSet<RabatoveSkupiny> RabatoveSkupiny { get; set; }
        public virtual DbSet<RozmeryPoziceZakazek> RozmeryPoziceZakazek { get; set; }
        public virtual DbSet<Sestavy> Sestavy { get; set; }
        public virtual DbSet<Skupiny> Skupiny { get; set; }
        public virtual DbSet<Skupiny2Sestavy> Skupiny2Sestavy { get; set; }
        public virtual DbSet<Tvary> Tvary { get; set; }
        public virtual DbSet<TvaryAliasy> TvaryAliasy { get; set; }
        public virtual DbSet<TvaryLimitRozmery> TvaryLimitRozmery { get; set; }
        public virtual DbSet<TypAdresy> TypAdresy { get; set; }
        public virtual DbSet<TypyOtvirky> TypyOtvirky { get; set; }
        public virtual DbSet<TypySestav> TypySestav { get; set; }
        public virtual DbSet<Uzivatele> Uzivatele { get; set; }
        public virtual DbSet<Uzivatele2Zakaznici> Uzivatele2Zakaznici { get; set; }
        public virtual DbSet<Varianty> Varianty { get; set; }
        public virtual DbSet<Varianty2Kliky> Varianty2Kliky { get; set; }
        public virtual DbSet<VariantyKliky2Skupiny> VariantyKliky2Skupiny { get; set; }
        public virtual DbSet<VariantyPodskupinySkupin> VariantyPodskupinySkupin { get; set; }
        public virtual DbSet<Vlastnosti> Vlastnosti { get; set; }
        public virtual DbSet<Vlastnosti2HotoveSestavy> Vlastnosti2HotoveSestavy { get; set; }
        public virtual DbSet<Vlastnosti2PodskupinySkupin> Vlastnosti2PodskupinySkupin { get; set; }
        public virtual DbSet<Vlastnosti2PoziceZakazek> Vlastnosti2PoziceZakazek { get; set; }
        public virtual DbSet<Vlastnosti2Varianty> Vlastnosti2Varianty { get; set; }
        public virtual DbSet<VlastnostiVycet> VlastnostiVycet { get; set; }
        public virtual DbSet<Vule> Vule { get; set; }
        public virtual DbSet<Zakazky> Zakazky { get; set; }
        public virtual DbSet<Zakaznici> Zakaznici { get; set; }
        public virtual DbSet<Zakaznici2Varianty> Zakaznici2Varianty { get; set; }
        public virtual DbSet<Zalamovani> Zalamovani { get; set; }
        public virtual DbSet<Zeme> Zeme { get; set; }
        public virtual DbSet<vw_DataPodskupinyHodnoty> vw_DataPodskupinyHodnoty { get; set; }
        public virtual DbSet<vw_DataPropHotoveSestavyHodnoty> vw_DataPropHotoveSestavyHodnoty { get; set; }
        public virtual DbSet<vw_DataPropPodskupinySkupinyHodnoty> vw_DataPropPodskupinySkupinyHodnoty { get; set; }
        public virtual DbSet<vw_DataPropVariantyHodnoty> vw_DataPropVariantyHodnoty { get; set; }
        public virtual DbSet<vw_DataSkupinyHodnoty> vw_DataSkupinyHodnoty { get; set; }
        public virtual DbSet<vw_PodskupinySkupiny> vw_PodskupinySkupiny { get; set; }
        /// <summary>
        /// Rows queried here are tracked by this context by default. Calling AsNoTracking on the
        /// set skips change tracking when rows are only read.
        /// </summary>
        public virtual DbSet<vw_PoziceZakazek> vw_PoziceZakazek { get; set; }
        public virtual DbSet<vw_SkupinySestav> vw_SkupinySestav { get; set; }
        public virtual DbSet<RabatoveSkupiny2Zakaznici> RabatoveSkupiny2Zakaznici { get; set; }
        public virtual DbSet<NettoCeny> NettoCeny { get; set; }
        public virtual DbSet<PoziceZakazekKliky> PoziceZakazekKliky { get; set; }
        public virtual DbSet<Zavery> Zavery { get; set; }
        public virtual DbSet<Doplnky> Doplnky { get; set; }
        public virtual DbSet<vw_Doplnky> vw_Doplnky { get; set; }
        public virtual DbSet<Doprava> Doprava { get; set; }
        public virtual DbSet<ObjednaciMista> ObjednaciMista { get; set; }
        public virtual DbSet<Dily2SadyDilu> Dily2SadyDilu { get; set; }
        public virtual DbSet<SadyDilu> SadyDilu { get; set; }
        public virtual DbSet<vw_DataSadyDilu> vw_DataSadyDilu { get; set; }
        public virtual DbSet<Barvy2Zakaznici> Barvy2Zakaznici { get; set; }
        public virtual DbSet<Dorny2Zakaznici> Dorny2Zakaznici { get; set; }
        public virtual DbSet<HotoveSestavy2Zakaznici> HotoveSestavy2Zakaznici { get; set; }
        public virtual DbSet<ProfiloveSystemy2Zakaznici> ProfiloveSystemy2Zakaznici { get; set; }
        public virtual DbSet<Texty> Texty { get; set; }
        public virtual DbSet<OblibenePolozky> OblibenePolozky { get; set; }
        public virtual DbSet<DefaultPoziceZakazek2Zakaznici> DefaultPoziceZakazek2Zakaznici { get; set; }
        /// <summary>
        /// Adding an Objednavky object here also marks untracked objects reachable from its
        /// navigation properties and collections as Added, so one SaveChanges writes the whole
        /// graph.
        /// </summary>
        public virtual DbSet<Objednavky> Objednavky { get; set; }
        public virtual DbSet<SadyDilu2Objednavky> SadyDilu2Objednavky { get; set; }
        public virtual DbSet<Zakazky2Objednavky> Zakazky2Objednavky { get; set; }
        public virtual DbSet<VlastnostiHotoveSestavyPozice> VlastnostiHotoveSestavyPozice { get; set; }
        /// <summary>
        /// Find with a PoziceZakazkyID first checks entities this context already tracks and only
        /// then queries the database. It returns null when neither holds the key.
        /// </summary>
        public virtual DbSet<PoziceZakazek> PoziceZakazek { get; set; }
        public virtual DbSet<VychoziHodnoty> VychoziHodnoty { get; set; }
        public virtual DbSet<PoziceZakazekDorny> PoziceZakazekDorny { get; set; }
        public virtual DbSet<Zamykatelnost> Zamykatelnost { get; set; }
        public virtual DbSet<Jednotky> Jednotky { get; set; }
        public virtual DbSet<SumarDiluZakazky> SumarDiluZakazky { get; set; }
        public virtual DbSet<Dily> Dily { get; set; }
        public virtual DbSet<Dily2Objednavky> Dily2Objednavky { get; set; }
        public virtual DbSet<vw_DilyHodnoty> vw_DilyHodnoty { get; set; }
        public virtual DbSet<Dily2Zakazky> Dily2Zakazky { get; set; }
        public virtual DbSet<HotoveSestavy2Materialy> HotoveSestavy2Materialy { get; set; }
        public virtual DbSet<Dily2Varianty> Dily2Varianty { get; set; }
        public virtual DbSet<vw_DataVariantyHodnoty> vw_DataVariantyHodnoty { get; set; }
        /// <summary>
        /// DilyPozice rows are also reachable as a collection on PoziceZakazek, so they can be
        /// added either here or through that collection of a tracked PoziceZakazek before
        /// SaveChanges.
        /// </summary>
        public virtual DbSet<DilyPozice> DilyPozice { get; set; }
    }
}
