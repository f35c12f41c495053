/*
 * Converts expense claims between the staff data model (Expense, ExpenseLine, AdjuntoModel,
 * comments and type models) and the expenses API request and response DTOs, in both directions.
 * Incoming data goes through GetExpenseFromDto or GetExpensesFromDto, which pass lines,
 * attachments and comments through small private per-item mappers and replace missing collections
 * with empty lists. Outgoing data goes through GetExpenseLinesToDto for the response shape or
 * GetSaveExpenseToDto for the save request. The class has no fields, so its methods can be called
 * in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Request;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Response;
using ExpenseLine = Gardaria.Employee.Staff.Entities.DataModel.ExpenseLine;
using OnBehalfDto = Gardaria.Employee.Staff.Expenses.Api.Entities.Request.OnBehalfDto;

namespace Gardaria.Employee.Staff.Converter.DtoConverter
{
    public class ExpensesConverter : IExpensesConverter
    {
        /// <summary>
        /// Builds the response DTO for one claim with its lines and attachments. User must not be
        /// null and ExpenseLines must not be null; a null Adjuntos gives an empty list.
        /// </summary>
        public ExpenseDto GetExpenseLinesToDto(Expense e)
        {
            // A null Base becomes a null Base name. Each line goes through ExpenseLineToDto, which
            // reads Date.Value, so every line needs a date or the call throws
            // InvalidOperationException.
            return new ExpenseDto
            {
                Approver = e.Aprobador,
                ApproverName = e.AprobadorName,
                Base = e.Base?.BaseName,
                Comment = e.Comentario,
                User = e.User.UserName,
                EmployeeManager = e.EmployeeManager,
                EmployeeName = e.EmployeeName,
                Status = e.Estado,
                Amount = e.Importe,
                Id = e.ExpenseId,
                Date = e.Fecha,
                Number = e.Numero,
                ExpenseLines = e.ExpenseLines.Select(ExpenseLineToDto).ToList(),
                Attachments = e.Adjuntos?.Select(GetAttachmentToDto).ToList() ?? Enumerable.Empty<ExpenseAttachmentDto>().ToList()
            };
        }

        /// <summary>
        /// Builds the save request, including lines, attachments and any on behalf data.
        /// ExpenseLines must not be null.
        /// </summary>
        public SaveExpenseDto GetSaveExpenseToDto(Expense expense)
        {
            OnBehalfDto onbehalf = null;
            // OnBehalf is set only when ImpersonateUser is present; User is then the acting user's
            // email and UserToImpersonate the impersonated user. Without impersonation the request
            // carries no OnBehalf.
            if (expense.ImpersonateUser != null)
            {
                // UserInfo must not be null whenever ImpersonateUser is set, or building this
                // object throws.
                onbehalf = new OnBehalfDto
                {
                    User = expense.UserInfo.Email,
                    UserToImpersonate = expense.ImpersonateUser?.Usuario,
                };
            }
            else
            {
                onbehalf = null;
            }
            List<AdjuntoModel> adjuntos = null;
            // Attachments are copied into fresh AdjuntoModel objects only when there is at least
            // one, so an empty or null list becomes an empty Attachments list in the request.
            if (expense.Adjuntos != null && expense.Adjuntos.Any())
                adjuntos = expense.Adjuntos?.Select(a =>
                new AdjuntoModel
                {
                    File = a.File,
                    Id = a.Id,
                    Nombre = a.Nombre,
                    Size = a.Size,
                })?.ToList();

            // Line DTOs here are the request type, which shares its name with the response line
            // DTO, so the full name is spelled out. Date.Value throws for a line without a date. A
            // line with no subtype model sends a null ExpenseSubTypeId, while the type id is
            // always sent as text. Estado is sent as its integer value. Attachments are first
            // copied into AdjuntoModel and then mapped by GetAttachmentsToDto.
            return new SaveExpenseDto
            {
                Comment = expense.Comentario,
                ExpenseLines = expense.ExpenseLines.Select(e => new Gardaria.Employee.Staff.Expenses.Api.Entities.Request.ExpenseLineDto
                {
                    Cost = e.Cost,
                    Date = e.Date.Value,
                    Expedient = e.Expedient,
                    ISONumber = e.IsoNumber,
                    ExpenseSubTypeId = e.ExpenseSubType?.Id.ToString(),
                    ExpenseTypeId = e.ExpenseTypeId.ToString(),
                    Km = e.Km,
                    Reason = e.Reason,
                })?.ToList(),
                Id = expense.ExpenseId,
                OnBehalf = onbehalf,
                Status = (int)expense.Estado,
                Attachments = (adjuntos == null) ? Enumerable.Empty<ExpenseAttachmentDto>().ToList() : GetAttachmentsToDto(adjuntos),
            };
        }

        /// <summary>
        /// The two sides use different property names: Name maps to Nombre and FileStream maps to
        /// File. The file value is assigned as it is and is not read here.
        /// </summary>
        public AdjuntoModel GetAttachmentFromDto(ExpenseAttachmentDto e)
        {
            return new AdjuntoModel
            {
                Id = e.Id,
                Nombre = e.Name,
                File = e.FileStream,
                Size = e.Size
            };
        }
        /// <summary>
        /// LINQ Select throws ArgumentNullException on a null sequence, so callers must pass a
        /// list, even an empty one.
        /// </summary>
        public List<AdjuntoModel> GetAttachmentsFromDto(IEnumerable<ExpenseAttachmentDto> e) => e.Select(GetAttachmentFromDto).ToList();

        /// <summary>
        /// This is the reverse of GetAttachmentFromDto with the same field pairs, so the two
        /// methods round trip an attachment.
        /// </summary>
        public ExpenseAttachmentDto GetAttachmentToDto(AdjuntoModel e)
        {
            return new ExpenseAttachmentDto
            {
                Id = e.Id,
                Name = e.Nombre,
                FileStream = e.File,
                Size = e.Size
            };
        }
        /// <summary>
        /// Like GetAttachmentsFromDto, this needs a non-null sequence. GetSaveExpenseToDto only
        /// calls it after checking that attachments exist.
        /// </summary>
        public List<ExpenseAttachmentDto> GetAttachmentsToDto(IEnumerable<AdjuntoModel> e) => e.Select(GetAttachmentToDto).ToList();

        /// <summary>
        /// Each array element is mapped on its own by GetExpenseFromDto, and the order is kept. A
        /// null array throws.
        /// </summary>
        public List<Expense> GetExpensesFromDto(ExpenseDto[] expenses) => expenses.Select(GetExpenseFromDto).ToList();

        /// <summary>
        /// Maps one response claim into the data model; null lines, attachments or comments become
        /// empty lists.
        /// </summary>
        public Expense GetExpenseFromDto(ExpenseDto e)
        {
            // Base is always created, so a missing base name gives a BaseModel with a null
            // BaseName rather than a null Base. e.User fills both CurrentUser and User.UserName,
            // and EmployeeManager also fills EmployeeManagerName. The id goes through its string
            // form into a Guid and throws FormatException if that text is not a Guid. Comments are
            // sorted by date, and the last one of each type is kept. For example, with Comment
            // entries on day 1 and day 3 and a Refused entry on day 2, Comentario gets the day 3
            // text and ComentarioRechazo gets the day 2 text. The claim's ExpenseType comes from
            // its first line and is null when there are no lines.
            return new Expense
            {
                Aprobador = e.Approver,
                AprobadorName = e.ApproverName,
                Base = new BaseModel()
                {
                    BaseName = e.Base
                },
                CurrentUser = e.User,
                EmployeeManager = e.EmployeeManager,
                EmployeeManagerName = e.EmployeeManager,
                EmployeeName = e.EmployeeName,
                Estado = e.Status,
                Importe = e.Amount,
                ExpenseId = new Guid(e.Id.ToString()),
                Fecha = e.Date,
                Numero = e.Number,
                Comentario = e.Comments?.OrderBy(c => c.CommentDate).LastOrDefault(comment => comment.CommentType == (int)CommentType.Comment)?.Comment,
                ComentarioRechazo = e.Comments?.OrderBy(c => c.CommentDate).LastOrDefault(comment => comment.CommentType == (int)CommentType.Refused)?.Comment,
                User = new UserDto
                {
                    UserName = e.User,
                },
                ExpenseType = GetExpenseTypeFromDto(e.ExpenseLines?.FirstOrDefault()?.ExpenseType),
                Adjuntos = e.Attachments?.Select(GetAttachmentFromDto).ToList() ?? Enumerable.Empty<AdjuntoModel>().ToList(),
                ExpenseLines = e.ExpenseLines?.Select(ExpenseLineFromDto).ToList() ?? Enumerable.Empty<ExpenseLine>().ToList(),
                Comments = e.Comments?.Select(CommentsFromDto).ToList() ?? Enumerable.Empty<ExpenseComment>().ToList()

            };
        }

        /// <summary>
        /// The integer CommentType is cast straight to the enum, so a value that is not defined
        /// there is kept as it is, without a check.
        /// </summary>
        private ExpenseComment CommentsFromDto(ExpenseCommentDto dto)
        {
            return new ExpenseComment
            {
                Id = dto.Id,
                Comment = dto.Comment,
                CommentBy = dto.CommentBy,
                CommentDate = dto.CommentDate,
                CommentType = (CommentType)dto.CommentType,
                ExpenseId = dto.ExpenseId
            };
        }

        /// <summary>
        /// This maps one data-model line to a response line. The nested type and subtype go through
        /// the null-aware mappers below, so a subtype without an Id appears as null here.
        /// </summary>
        private Gardaria.Employee.Staff.Expenses.Api.Entities.Response.ExpenseLineDto ExpenseLineToDto(ExpenseLine dto)
        {
            return new Gardaria.Employee.Staff.Expenses.Api.Entities.Response.ExpenseLineDto
            {
                Id = dto.Id,
                Cost = dto.Cost,
                Date = dto.Date.Value,
                ExpenseId = dto.ExpenseId,
                Expedient = dto.Expedient,
                Km = dto.Km,
                ISONumber = dto.IsoNumber,
                Reason = dto.Reason,
                ExpenseTypeId = dto.ExpenseTypeId,
                ExpenseSubTypeId = dto.ExpenseSubTypeId,
                ExpenseSubType = GetExpensesubTypeToDto(dto.ExpenseSubType),
                ExpenseType = GetExpenseTypeToDto(dto.ExpenseType)
            };
        }
        /// <summary>
        /// This is the reverse of ExpenseLineToDto. Because GetExpensesubTypeFromDto never returns
        /// null, every mapped line has a non-null ExpenseSubType, even when the DTO had none.
        /// </summary>
        private ExpenseLine ExpenseLineFromDto(Gardaria.Employee.Staff.Expenses.Api.Entities.Response.ExpenseLineDto dto)
        {
            return new ExpenseLine
            {
                Id = dto.Id,
                Cost = dto.Cost,
                Date = dto.Date,
                ExpenseId = dto.ExpenseId,
                Expedient = dto.Expedient,
                Km = dto.Km,
                IsoNumber = dto.ISONumber,
                Reason = dto.Reason,
                ExpenseTypeId = dto.ExpenseTypeId,
                ExpenseSubTypeId = dto.ExpenseSubTypeId,
                ExpenseSubType = GetExpensesubTypeFromDto(dto.ExpenseSubType),
                ExpenseType = GetExpenseTypeFromDto(dto.ExpenseType)
            };
        }
        private ExpenseTypeModel GetExpenseTypeFromDto(ExpenseTypeDto dto)
        {
            // A missing type stays null on both sides of the mapping.
            if (dto == null) return null;
            return new ExpenseTypeModel
            {
                Id = dto.Id,
                Name = dto.Name,
                Code = dto.Code,
                NeedExpedient = dto.NeedExpedient,
                NeedISONumber = dto.NeedISONumber,
                Active = dto.Active
            };
        }
        private ExpenseSubTypeModel GetExpensesubTypeFromDto(ExpenseSubTypeDto dto)
        {
            // Unlike the other mappers this never returns null: a null subtype gives a model with
            // null Id, null text and Active false. GetExpensesubTypeToDto turns such a model back
            // into null by checking Id.
            return new ExpenseSubTypeModel
            {
                Id = dto?.Id,
                Name = dto?.Name,
                Code = dto?.Code,
                Active = dto?.Active ?? false,
            };
        }

        /// <summary>
        /// This mirrors GetExpenseTypeFromDto field by field, so a type model and its DTO round
        /// trip unchanged, and null stays null.
        /// </summary>
        private ExpenseTypeDto GetExpenseTypeToDto(ExpenseTypeModel dto)
        {
            if (dto == null) return null;
            return new ExpenseTypeDto
            {
                Id = dto.Id,
                Name = dto.Name,
                Code = dto.Code,
                NeedExpedient = dto.NeedExpedient,
                NeedISONumber = dto.NeedISONumber,
                Active = dto.Active
            };
        }

        private ExpenseSubTypeDto GetExpensesubTypeToDto(ExpenseSubTypeModel dto)
        {
            // A subtype without an Id is sent as no subtype, since the DTO Id is not nullable.
            if (dto == null || dto.Id == null) return null;
            // The guard above ensures Id has a value at this point. Active is copied as it is,
            // including the false default that GetExpensesubTypeFromDto sets for a missing
            // subtype.
            return new ExpenseSubTypeDto
            {
                Id = dto.Id.Value,
                Name = dto.Name,
                Code = dto.Code,
                Active = dto.Active
            };
        }
    }
}
