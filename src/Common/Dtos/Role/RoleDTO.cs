/*
 * Role row holding id, parent, order, memo, code and title. The ints default to 0 and the strings
 * to empty.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Role
{
    public class RoleDTO
    {
        public int pkfActRole { get; set; } = 0;
        public int fkfParent { get; set; } = 0;
        public int fldOrder { get; set; } = 0;
        public string Memo { get; set; } = "";
        public string Code { get; set; } = "";
        public string Title { get; set; } = "";
    }
}
