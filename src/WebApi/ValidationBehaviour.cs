/*
 * A MediatR pipeline step that runs every validator registered for the request type against one
 * shared context. It gathers their failures and throws a single ValidationException instead of
 * calling the handler.
 */
using FluentValidation;

namespace CrmWebApi.WebApi;

/// <summary>
/// Runs the registered FluentValidation validators of a request before its handler.
/// </summary>
public class ValidationBehaviour<TRequest, TResponse>(IEnumerable<IValidator<TRequest>> validators)
    : IPipelineBehavior<TRequest, TResponse> where TRequest : notnull
{
    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        var context = new ValidationContext<TRequest>(request);
        // The validators are started together and awaited with Task.WhenAll; with none registered
        // the list is empty and next runs.
        var failures = (await Task.WhenAll(validators.Select(v => v.ValidateAsync(context, cancellationToken))))
            .SelectMany(r => r.Errors).Where(f => f is not null).ToList();
        if (failures.Count > 0)
            throw new ValidationException(failures);
        return await next();
    }
}
