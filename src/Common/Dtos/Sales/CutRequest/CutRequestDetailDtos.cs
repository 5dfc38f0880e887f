/*
 * Defines the add, update and read shapes of a cut request detail on one shared base. The add and
 * update shapes attach audit values through Get and Set methods over private fields. The read
 * shape exposes those audit values as ordinary properties, alongside text fields for display.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales.CutRequest
{
    /// <summary>
    /// Fields shared by all three shapes; each derived class inherits every one of them.
    /// </summary>
    public class CutRequestDetailBaseDto
    {
        public int FkfFormType { get; set; }
        public decimal lenght { get; set; }
        public decimal width { get; set; }
        public int  amountOrder { get; set; }
        public decimal amount { get; set; }
        public decimal  amount2 { get; set; }
        public string memo { get; set; }
        public int? FkfUnit { get; set; }
        public string  forcastDate { get; set; }
        public int? FkfContractDetail { get; set; }
    }

    /// <summary>
    /// Creation audit values live in private fields reachable only through these methods, not
    /// properties, so property-based binding or mapping does not fill them. They stay at 0 or null
    /// until a setter is called.
    /// </summary>
    public class AddCutRequestDetailDto : CutRequestDetailBaseDto
    {
        public int GetFkfCreateUser() { return fkfCreateUser; }
        public void SetFkfCreateUser(int value) { fkfCreateUser = value; }


        private int fkfCreateUser;
        public string GetcreateDate() { return createDate; }
        public void SetcreateDate(string value) { createDate = value; }
        private string createDate;
        
        public string GetcreateTime() { return createTime; }
        public void SetcreateTime(string value) { createTime = value; }
        private string createTime;

    }

    /// <summary>
    /// Adds the row key pkfCutRequestDetail as a settable property, while the edit audit values
    /// follow the same method-over-private-field pattern as the add shape.
    /// </summary>
    public class UpdateCutRequestDetailDto : CutRequestDetailBaseDto
    {
        public int pkfCutRequestDetail { get; set; }
        public int GetFkfEditUser() { return fkfEditUser; }
        public void SetFkfEditUser(int value) { fkfEditUser = value; }
        private int fkfEditUser;
        public string GetEditDate() { return editDate; }
        public void SetEditDate(string value) { editDate = value; }
        private string editDate;

        public string GetEditTime() { return editTime; }
        public void SetEditTime(string value) { editTime = value; }
        private string editTime;
    }

    /// <summary>
    /// Read shape: audit values here are public properties, FkfEditUser is nullable, and both a
    /// cutState string and a cutStatus int are carried.
    /// </summary>
    public class GetCutRequestDetailDto: CutRequestDetailBaseDto
    {

        public int pkfCutRequestDetail { get; set; }
        public int serial { get; set; }
        public int  FkfCreateUser { get; set; }
        public string createDate { get; set; }
        public string createTime { get; set; }
        public int? FkfEditUser { get; set; }
        public string editDate { get; set; }
        public string editTime { get; set; }
        public string unitName { get; set; }
        public string cutState { get; set; }
        public string formTypeName { get; set; }
        public string createUser { get; set; }
        public string editUser { get; set; }
        public int cutStatus { get; set; }
       

    }
}
