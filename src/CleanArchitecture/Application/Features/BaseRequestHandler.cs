/*
 * Base for MediatR handlers: Handle only forwards to the abstract HandleRequestAsync. _mapper is
 * set by the constructor that takes it and stays null with the parameterless one.
 */
using AutoMapper;
using MediatR;

namespace CleanArchitecture.Application.Features;

public abstract class BaseRequestHandler<TRequest, TResponse> : IRequestHandler<TRequest, TResponse>
    where TRequest : IRequest<TResponse>
{
    protected readonly IMapper _mapper;

    protected BaseRequestHandler()
    {
    }

    protected BaseRequestHandler(IMapper mapper)
    {
        _mapper = mapper;
    }

    public Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken)
        => HandleRequestAsync(request, cancellationToken);

    protected abstract Task<TResponse> HandleRequestAsync(TRequest input, CancellationToken cancellationToken);
}
