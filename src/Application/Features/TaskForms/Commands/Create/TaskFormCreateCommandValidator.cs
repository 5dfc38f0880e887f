/*
 * Validates a TaskFormAddModel before creation, with a single rule requiring a non-empty Title.
 */
using CrmWebApi.Application.Features.TaskForms.Commands.Create;
using FluentValidation;
using Resources.Messages;

namespace Application.Features.TaskForms.Commands.Create;

public class TaskFormCreateCommandValidator : AbstractValidator<TaskFormAddModel>
{
    public TaskFormCreateCommandValidator()
    {
        // "Title" is passed as the argument to the Validations.Required format to build the
        // reported message.
        RuleFor(x => x.Title).NotEmpty().WithMessage(String.Format(Validations.Required, "Title"));
    }
}
