/*
 * One access rule: a controller and action plus four enums, each read and written in JSON by name
 * rather than number.
 */
using System.Text.Json.Serialization;
using CrmWebApi.Domain.Enums;

namespace CrmWebApi.Application.Common.Dtos.Users;

public class SadraAccessRule
{
    public string Controller { get; set; }
    public string Action { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SystemEnum System { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TypeFormEnum TypeForm { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public FormNameEnum FormName { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AccessNameEnum AccessName { get; set; }
    
    /// <summary>
    /// Joins both parts with a dot; Controller "Users" and Action "Login" give "Users.Login", and a
    /// null part adds nothing.
    /// </summary>
    public string Key => Controller + "." + Action;

}
