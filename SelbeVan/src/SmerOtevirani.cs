/*
 * Two-value enum with implicit numbering: Dovnitr is 0 and Ven is 1.
 */
namespace SelbeVan {
    
    
    public enum SmerOtevirani {
        
        Dovnitr,
        
        Ven,
    }
}
