/*
 * Checks that a GenKeyTypeCreateCommand's DTO has a KeyType that is non-empty and no longer than
 * 50 characters.
 */
using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using FluentValidation;
using Resources;
namespace CrmWebApi.Application.Features.GenKeyTypes.Commands.Create
{
    public class GenKeyTypeCreateCommandValidator : AbstractValidator<GenKeyTypeCreateCommand>
    {
        public GenKeyTypeCreateCommandValidator(IGenKeyTypeRepository genKeyTypeRepository)
        {
            // string.Format inserts "{PropertyName}" as literal text, so FluentValidation later
            // replaces it with the WithName title.
            RuleFor(x => x.GenKeyTypeCreateDto.KeyType)
            .NotEmpty().WithMessage(string.Format(Messages.Validations.Required
            , "{PropertyName}")).MaximumLength(50).WithMessage(string.Format(Messages.Validations.MaxLength
            , "{PropertyName}", 50))
            .WithName(DataDictionary.Title);
        }
    }
}
