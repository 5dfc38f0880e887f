/*
 * Validates a NtfyCategoryAddModel for creation, rejecting it when Title is null or empty.
 */
using CrmWebApi.Application.Features.NtfyCategorys.Commands.Create;
using FluentValidation;
using Resources.Messages;

namespace Application.Features.NtfyCategorys.Commands.Create;

public class NtfyCategoryCreateCommandValidator : AbstractValidator<NtfyCategoryAddModel>
{
    public NtfyCategoryCreateCommandValidator()
    {
        // The message text is fixed at construction because String.Format runs here rather than on
        // each validation.
        RuleFor(x => x.Title).NotEmpty().WithMessage(String.Format(Validations.Required, "Title"));
    }
}
