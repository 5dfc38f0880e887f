/*
 * Extends the shared ApiSettings model with a database name, a SQL Server name and a header-menu
 * limit.
 */
using CleanArchitecture.Application.Common.Models;

namespace CrmWebApi.Application.AppSettings;

public class SylerioApiSettings : ApiSettings
{
    public string strDBName { get; set; }
    public string strSQLServer { get; set; }
    public int MaxHeaderMenu { get; set; }
}
