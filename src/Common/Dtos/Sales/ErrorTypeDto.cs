/*
 * Holds a numbered, typed error with a message that defaults to an empty string instead of null,
 * plus an untyped Data payload.
 */
using System;

namespace CrmWebApi.Application.Common.Dtos.Sales
{
    public class ErrorTypeDto
    {
        public long Number { get; set; }
        public int Type { get; set; }
        public string Message { get; set; } = "";
        public object Data { get; set; }
    }
}
