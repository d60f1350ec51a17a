
/*
 * Unboxes an object to double, mapping null to zero.
 */
namespace PowerLanguage.Function {
public static class _PortfolioDataUtils{
   public static double safe_cast2double(this object o)
    	{
    		if (o == null)
    			return 0;
    			
    		return (double)o;
    	}
}
}
