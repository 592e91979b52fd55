/*
 * Shared enumerations: one list that mixes unit conditions with actions, two-level energy and
 * mass-energy scales, and a three-way unit kind.
 */
namespace Tierrai
{
    /// <summary>
    /// Silences the analyzer's plural-name warning for this enum, which is not a flags enum.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
    public enum Cond_Act
    {
        //Unit
        Cond_Unit_None,
        Cond_Unit_Resource,
        Cond_Unit_Entity,
        Cond_Energy_Low,
        Cond_Energy_High,
        Cond_MassEnergy_BelowClone,
        Cond_MassEnergy_Clone,
        Cond_Complete,
        Cond_Incomplete,
        Cond_Version_Same,
        Cond_Version_Different,
        /// <summary>
        /// Entries from here on are actions; those above are conditions whose Unit, Energy and
        /// MassEnergy groups follow the order of the enums below.
        /// </summary>
        Act_Move,
        Act_Engage,
        Act_Clone,
        Act_Program,
    }

    public enum EnergyLevel
    {
        Low,
        High
    }

    public enum MassEnergyLevel
    {
        BelowClone,
        Clone
    }

    public enum UnitType
    {
        None,
        Resource,
        Entity
    }
}
