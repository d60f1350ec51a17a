/*
 * Declares two internal enums whose members count upward from zero in declaration order, so
 * inserting or reordering a member shifts the value of every member after it.
 */
namespace BRILEREX
{
#region Account Enums
    enum AccountProperties
    {
        GWAccountID			= 0,
        GWAccountName		,
        DateOfLastStatement	,
        FcmAccountID		,
        FcmID				,
        FcmName				,
        SalesSeriesName		,
        SalesSeriesID		,
    };
    enum BalanceProperties
    {
        Balance				= 0,
        CashExcess			,
        Colleteral			,
        Currency			,
        Id					,
        InitialMargin		,
        MVO					,
        OTE					,
        UPL					,
        Statement			,
        TotalValue			,
    };
#endregion
}
