/*
 * Request for storing an exported PDF of one proforma, selected by PkfProforma. The root path and
 * the employee id are passed on to the proforma export.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.GenDocuments;
using CrmWebApi.Application.Common.Dtos.Sales.Proformas;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Domain.Entities;
using MediatR;
using Newtonsoft.Json;

namespace CrmWebApi.Application.Features.GenDocuments.Commands.Create
{
    public class GenDocumentCreateProformaDocCommand : IRequest<Response<int>>
    {
        /// <summary>
        /// This is a field, not a public property, so it is 0 unless SetPkfEmployee is called
        /// before the command is sent.
        /// </summary>
        private int pkfEmployee;
        /// <summary>
        /// Passed unchanged as the root-path argument of the proforma export.
        /// </summary>
        public string rootPath { get; set; }
        public int PkfProforma { get; set; }
        public int GetPkfEmployee()
        {
            return pkfEmployee;
        }

        public void SetPkfEmployee(int value)
        {
            pkfEmployee = value;
        }
    }
}
