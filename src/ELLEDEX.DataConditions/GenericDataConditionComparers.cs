/*
 * Comparer enums that conditions use as their TComparer type; each condition's own check decides
 * what a member means.
 */
namespace ELLEDEX.DataConditions
{
    public static class GenericDataConditionComparers
    {
        public enum IsComparer
        {
            Is,
            Not
        }

        public enum NumericComparer
        {
            LessThan,
            Equal,
            GreaterThan
        }

        public enum HasComparer
        {
            Has,
            DoesNot
        }

        /// <summary>For conditions that compare nothing beyond their value.</summary>
        public enum VoidComparer
        {
        }
    }
}
