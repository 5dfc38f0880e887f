/*
 * Pairs an untyped metadata object with grid rows held in a DataSourceResult.
 */
using Sadra.DynamicGrid;

namespace CrmWebApi.Application.Common.Dtos.GenFormGridFields;

public record  GenFormGridFieldResponse(object MetaData, DataSourceResult GridData);
