/*
 * Two-value enum with implicit numbering: Jiny is 0 and Krytka is 1.
 */
namespace SelbeVan {
    
    
    public enum TDoplnku {
        
        Jiny,
        
        Krytka,
    }
}
