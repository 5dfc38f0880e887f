/*
 * Marks a menu item as a favourite of one user; Create builds a new mark with IsFavourite already
 * true and Id left at zero.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class MenuFavourite
{
    [Key]
    public int Id { get; set; }
    public int MenuId { get; set; }
    public bool IsFavourite { get; set; }
    public int UserId { get; set; }

    public static MenuFavourite Create(int menuId, int userId)
    {
        return new MenuFavourite { MenuId = menuId, UserId = userId, IsFavourite = true };
    }
}
