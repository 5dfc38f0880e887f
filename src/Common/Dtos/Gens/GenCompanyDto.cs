/*
 * Holds one company's identity and contact data, including address, phone, fax, email, URL, zip,
 * economic and registration codes, plus an integer lastId.
 */
namespace CrmWebApi.Application.Common.Dtos.Gens;

public class GenCompanyDto
{
    public int pkfCompany { get; set; }
    public string companyName { get; set; }
    public string address { get; set; }
    public string tel { get; set; }
    public string fax { get; set; }
    public string email { get; set; }
    public string url { get; set; }
    public string zipCode { get; set; }
    public string economicCode { get; set; }
    public string regNumber { get; set; }
    public int lastId { get; set; }
}
