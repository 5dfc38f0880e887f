/*
 * Validates a NtfyCategoryTemplateAddModel for creation. Both CategoryId and Body are required,
 * and each failure produces its own message.
 */
using CrmWebApi.Application.Features.NtfyCategoryTemplates.Commands.Create;
using FluentValidation;
using Resources.Messages;

namespace Application.Features.NtfyCategoryTemplates.Commands.Create;

public class NtfyCategoryTemplateCreateCommandValidator : AbstractValidator<NtfyCategoryTemplateAddModel>
{
    public NtfyCategoryTemplateCreateCommandValidator()
    {
        // NotEmpty also fails on the type's default value, so a zero or empty identifier counts as
        // missing.
        RuleFor(x => x.CategoryId).NotEmpty().WithMessage(String.Format(Validations.Required, "CategoryId"));
        // This rule runs separately from the CategoryId rule, so both errors can be reported
        // together.
        RuleFor(x => x.Body).NotEmpty().WithMessage(String.Format(Validations.Required, "Body"));
    }
}
