/*
 * Resolves a scoring strategy by id, using the repository default when lookup yields null.
 */
namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
    public static class IScoringStrategyRepository_Extension
    {
	    public static ScoringStrategy GetOrDefault(this IScoringStrategyRepository self, int id)
	    {
		    return self.Get(id) ?? self.GetDefault();
	    }
    }    
}
