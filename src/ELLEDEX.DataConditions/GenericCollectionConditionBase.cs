/*
 * A condition whose compare value is an array. It is met when every element passes the subclass's
 * check, and also when the array is null or empty; target and source are ignored.
 */
using System;

namespace ELLEDEX.DataConditions
{
    /// <summary>A condition over a collection of values: met when every element passes.</summary>
    [Serializable]
    public abstract class GenericCollectionConditionBase<TTarget, TComparer, TCompareValue> : GenericDataCondition<TTarget, TComparer, TCompareValue[]> where TTarget : class where TComparer : Enum
    {
        protected abstract bool bCheckCollectionElement(TCompareValue _checkValue);

        protected override bool bGetConditionMetStateInternal(TTarget _checkTarget, TTarget _checkSource = null)
        {
            return m_eTCompareValue == null || Array.TrueForAll(m_eTCompareValue, bCheckCollectionElement);
        }
    }
}
