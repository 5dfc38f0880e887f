/*
 * Carries a Moein record in two overlapping shapes. The name, code and groupCode fields form a
 * generic form. The Moein and Kol fields form a detailed form, with nullable keys and year that
 * can stay unset.
 */
namespace CrmWebApi.Application.Common.Dtos.Accountings
{
    public  class MoeinDto
    {
        public string name { get; set; }
        public string code { get; set; }
        public string groupCode { get; set; }

        public int? pkfMoein { get; set; }
        public string moeinCode { get; set; }
        public string moeinName { get; set; }
        public int? accYear { get; set; }
        public string kolName { get; set; }
        public string kolCode { get; set; }
        public int? pkf { get; set; }
        public int? FkfKol { get; set; }
    }
}
