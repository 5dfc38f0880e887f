/*
 * Carries a menu id, a user id and a favourite flag. It is marked IMapFrom<MenuFavourite> and has
 * no Mapping method.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.MenuFavourites;

public class MenuFavouriteCreateDto : IMapFrom<MenuFavourite>
{
    public int MenuId { get; set; }
    public bool IsFavourite { get; set; }
    public int UserId { get; set; }
}
