/*
 * Percentage change versus length bars ago: 110 against 100 gives 10; a zero base returns 0.
 */
namespace PowerLanguage.Function {
	public static class _RateOfChange
	{
	    public static double RateOfChange(this ISeries<double> price, int length)
	    {
	    	double ploot = price[length];
	    	if (ploot == 0)
	    		return 0;
	    	
	    	return ((price.Value/ploot)-1)*100;
	    }
	}
}
