/// <summary>
/// Public static string pools for heist briefings and side objectives. Prefixes, infixes and
/// postfixes have ten entries each, and some entries repeat. The safe, cop and civilian lists hold
/// side-objective lines of five, three and three entries. None of the fields are readonly, so any
/// code can replace the arrays or their entries.
/// </summary>
[System.Serializable]
public static class HeistsObjectivesDataSet
{
    public static string[] prefixes = {
        "Hey boss want you to do this job, ",
        "Get ready for your new assignment,",
        "Look, stay frosty & let the things heat up, ",
        "Get ready to roll, ",
        "Hey listen keep rollin, ",
        "Hey boss want you to do this job, ",
        "Get ready for your next assignment, ",
        "Hey listen, ",
        "Show me how you roll fast and clean, ",
        "I've got a big job line up for you, " };

    /// <summary>
    /// Each infix is a composite format string with three slots: {0} and {2} sit in place phrases,
    /// and {1} follows a literal dollar sign, so it takes an amount.
    /// </summary>
    public static string[] infixes = {
            "Go to {0}. locate the {2} & Steal money worth ${1}, ",
            "In {0} Get to the {2} and steal goods worth ${1}, ",
            "Near {0} Locate the {2} & steal stuff worth ${1}, ",
            "By {0} Locate the {2} & steal moneyworth ${1}, " ,
            "Sneak to {0} & locate the {2} & steal merchandize worth ${1}, ",
            "Just behind {0} locate the {2} & loot the package worth ${1}, ",
            "Reach {0}, then Locate the {2} & find the main Vault then loot the payload worth ${1}, ",
            "Go to {0}, Locate the {2} & Crack the Safe steal valueables worth ${1}, ",
            "Go to {0}, Locate the {2} & steal Cash worth ${1}, ",
            "Go to {0}, Locate the {2} & Crack the Safe steal cash worth ${1}, "};

    public static string[] postfixes = {
        "then assemble at extraction point",
        "Get the hell out of there and reach the escape van",
        "After that wait for the arrival of extraction van",
        "then assemble at extraction point",
        "After that get the hell out & reach to the escape van",
        "then get the hell out of there, place money bags in the van & escape",
        "then assemble at extraction point",
        "Escape & assemble at the extraction van",
        "After that wait for the arrival of extraction van",
        "Get the hell out of there and reach the escape van"
    };
    

    //Side Objectives related DataSets
    public static string[] safeStatements =
    {
        "Drill the safe",
        "Find the safe",
        "Loot the safe",
        "Crack the safe",
        "Drill the Vault"
    };

    /// <summary>
    /// Cop lines refer to both swats and police.
    /// </summary>
    public static string[] copStatements =
    {
        "Eliminate swats",
        "Kill the Cops",
        "Stop the police assault"
    };

    /// <summary>
    /// Civilian lines ask the player to avoid casualties.
    /// </summary>
    public static string[] civilianStatements =
    {
        "Avoid killing civilians",
        "Don't kill civilians",
        "Avoid civilians casualties if you can"
    };
    
}
