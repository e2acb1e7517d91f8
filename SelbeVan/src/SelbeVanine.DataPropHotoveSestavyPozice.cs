/*
 * Returns the property values of the finished assembly tied to an order position for one customer,
 * merging general default rows with that customer's own rows so that customer values replace
 * defaults of the same property. One query builds the merged list, then each row gets its display
 * name through the property-name lookup on the entity context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.Data.Entity;

#region Namespace SelbeVan :
namespace SelbeVan {
  public partial class SelbeVanine : IDisposable {
    #region GetDataPropHotoveSestavyEx :
    public List<vw_DataPropHotoveSestavyHodnoty> GetDataPropHotoveSestavyEx(Guid PoziceID, Guid ZakaznikID) {
      List<vw_DataPropHotoveSestavyHodnoty> ret = new List<vw_DataPropHotoveSestavyHodnoty>();
      using (var entity = new SeldaNorEntities()) {
        var pozice = entity.PoziceZakazek.Where(w => w.PoziceZakazkyID.Equals(PoziceID)).FirstOrDefault();
        // Default rows (Zakaznik is Guid.Empty) are kept only for properties the customer has no
        // row for. If property A has both a default and a customer row, only the customer row is
        // returned; property B with only a default keeps it.
        ret = entity.vw_DataPropHotoveSestavyHodnoty
                                .Where(w => w.HotovaSestava == pozice.HotovaSestava &&
                                            w.Zakaznik == Guid.Empty &&
                                            !entity.vw_DataPropHotoveSestavyHodnoty
                                                .Where(w1 => w1.HotovaSestava == pozice.HotovaSestava &&
                                                             w1.Zakaznik == ZakaznikID)
                                                .Select(s => s.VlastnostID)
                                                .Contains(w.VlastnostID))
                                .Concat(entity
                                .vw_DataPropHotoveSestavyHodnoty.Where(w => w.HotovaSestava == pozice.HotovaSestava &&
                                                                            w.Zakaznik == ZakaznikID)).ToList();

        // Names are filled after materialising, one lookup per row, and must stay inside the using
        // block while the context is still open.
        ret.ForEach(f => f.VlastnostName = entity.GetTranslateVlastnostName_Safe(f.VlastnostID, f.HotovaSestava));
      }
      return ret;
    }
    #endregion GetDataPropHotoveSestavyEx :
  }

  public partial class SeldaNorEntities {
    /// <summary>
    /// Name of the property for display; an unknown property gives an empty string instead of
    /// an exception.
    /// </summary>
    public string GetTranslateVlastnostName_Safe(Guid vlastnostID, Guid hotovaSestava) {
      // When several rows share the ID, the first name returned is used; a null name also becomes
      // an empty string.
      return Vlastnosti.Where(w => w.VlastnostID == vlastnostID).Select(s => s.Nazev).FirstOrDefault() ?? string.Empty;
    }
  }
}
#endregion Namespace SelbeVan :
