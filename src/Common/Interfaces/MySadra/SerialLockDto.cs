/*
 * Plain record of an integer Id, a SerialLock string and a Description, with no behavior.
 */
namespace CrmWebApi.Application.Common.Interfaces.MySadra
{
    public class SerialLockDto
    {
        public int Id { get; set; }
        public string SerialLock { get; set; }
        public string Description { get; set; }
    }
}
