/*
 * Empty class used as the check target and source type for progression milestone conditions.
 */
namespace ELLEDEX.PlayerProgression.Conditions
{
    public class PlayerProgressionConditionMockClass
    {

    }
}
