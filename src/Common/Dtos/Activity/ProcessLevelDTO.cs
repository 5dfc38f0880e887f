/*
 * Describes one level of a process: its parent and next level, form and function bindings,
 * condition text and messages, SMS start and end markers, and display mode. Every member has an
 * initialiser, so a new instance holds empty strings, zeros and false rather than nulls, and
 * readers need no null checks on a freshly built object.
 */
namespace CrmWebApi.Application.Common.Dtos.Activity;

public class ProcessLevelDTO
{
    public int fkfProcess { get; set; } = 0;
    /// <summary>
    /// Starts at -1 rather than 0, so an instance nobody has touched can be told apart from one
    /// explicitly set to 0 or 1.
    /// </summary>
    public int IsDecision { get; set; } = -1;
    public int fkfParent { get; set; } = 0;
    public string LevelCode { get; set; } = "";
    public string LevelTitle { get; set; } = "";
    public string Condition { get; set; } = "";
    public string Memo { get; set; } = "";
    public int fkfForm { get; set; } = 0;

    public string fldPath { get; set; } = "";
    public int fldOrder { get; set; } = 0;
    public string ConditionValue { get; set; } = "";
    public string ConditionMessage { get; set; } = "";
    public int SMSStart { get; set; } = 0;
    public int SMSEnd { get; set; } = 0;
    public byte fkfShowMode { get; set; } = 0;
    public int fkfNextLevel { get; set; } = 0;
    public int fkfDefaultExecuting { get; set; } = 0;
    public int fkfUseLevelExecute { get; set; } = 0;
    public bool WaitForStart { get; set; } = false;
    public bool InsertSign { get; set; } = false;
    public string FormClass { get; set; } = "";
    public string FormName { get; set; } = "";
    public string FunctionName { get; set; } = "";
    public string ParametersFields { get; set; } = "";
    public string ConditionFields { get; set; } = "";
    public string FormParameters { get; set; } = "";
}
