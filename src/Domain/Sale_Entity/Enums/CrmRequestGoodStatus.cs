namespace Sale_Entity.Enums;

/// <summary>
/// Status of a goods request (CrmRequestGood.FkfStatus): a new request starts at 1, setting a
/// line's final amount moves it to 2, cancelling sets 3.
/// </summary>
public enum CrmRequestGoodStatus
{
    Pending = 1,
    Confirmed = 2,
    Cancelled = 3
}
