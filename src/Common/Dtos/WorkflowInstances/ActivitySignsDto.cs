/*
 * Holds a fixed set of twenty numbered steps, and each step pairs a user string with a byte-array
 * file body. The steps are separate properties, not a collection, so a step beyond twenty needs
 * two new properties, and code that walks the steps has to address each one by name.
 */
namespace CrmWebApi.Application.Common.Dtos.WorkflowInstances
{
    public class ActivitySignsDto
    {
        /// <summary>
        /// Only step 1 is declared non-nullable. Steps 2 to 20 are marked nullable, so consumers
        /// should null-check both the user and the file body of those steps.
        /// </summary>
        public string userStep1 { get; set; }

        public byte[] fileBodyStep1 { get; set; }

        /// <summary>
        /// Step 1 members are camelCase and steps 2 to 20 are PascalCase. Any mapper or serializer
        /// that matches names case-sensitively sees exactly these spellings.
        /// </summary>
        public string? UserStep2 { get; set; }

        public byte[]? FileBodyStep2 { get; set; }

        public string? UserStep3 { get; set; }

        public byte[]? FileBodyStep3 { get; set; }

        public string? UserStep4 { get; set; }

        public byte[]? FileBodyStep4 { get; set; }

        public string? UserStep5 { get; set; }

        public byte[]? FileBodyStep5 { get; set; }

        public string? UserStep6 { get; set; }

        public byte[]? FileBodyStep6 { get; set; }

        public string? UserStep7 { get; set; }

        public byte[]? FileBodyStep7 { get; set; }

        public string? UserStep8 { get; set; }

        public byte[]? FileBodyStep8 { get; set; }

        public string? UserStep9 { get; set; }

        public byte[]? FileBodyStep9 { get; set; }

        public string? UserStep10 { get; set; }

        public byte[]? FileBodyStep10 { get; set; }

        public string? UserStep11 { get; set; }

        public byte[]? FileBodyStep11 { get; set; }

        public string? UserStep12 { get; set; }

        public byte[]? FileBodyStep12 { get; set; }

        public string? UserStep13 { get; set; }

        public byte[]? FileBodyStep13 { get; set; }

        public string? UserStep14 { get; set; }

        public byte[]? FileBodyStep14 { get; set; }

        public string? UserStep15 { get; set; }

        public byte[]? FileBodyStep15 { get; set; }

        public string? UserStep16 { get; set; }

        public byte[]? FileBodyStep16 { get; set; }

        public string? UserStep17 { get; set; }

        public byte[]? FileBodyStep17 { get; set; }

        public string? UserStep18 { get; set; }

        public byte[]? FileBodyStep18 { get; set; }

        public string? UserStep19 { get; set; }

        public byte[]? FileBodyStep19 { get; set; }

        public string? UserStep20 { get; set; }

        public byte[]? FileBodyStep20 { get; set; }
    }
}
