/*
 * Turns the expenses API's user profile DTO into UserInfoModel. Plain profile fields are copied
 * one to one. Each collective expense entry is rebuilt with its own collective, approver type,
 * account book, expense type and subtype models, and any of these stays null when its DTO part is
 * null. The expense type step also looks across all of the user's entries to list every subtype
 * offered for that type, and it attaches the user's expense reasons. The class keeps no state
 * between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Converter.DtoConverter
{
    public class UserInfoConverter
        : IUserInfoConverter
    {
        /// <summary>
        /// CollectiveExpenses must be non-null, since ToList is called on it; Personas may be null
        /// and then stays null.
        /// </summary>
        public UserInfoModel GetUserInfoFromDto(UserInfoDto userInfoDto)
        {
            var result = new UserInfoModel
            {
                Apellidos = userInfoDto.Apellidos,
                Area = userInfoDto.Area,
                Categoria = userInfoDto.Categoria,
                CheckName = userInfoDto.CheckName,
                Country = userInfoDto.Country,
                Departamento = userInfoDto.Departamento,
                Division = userInfoDto.Division,
                Email = userInfoDto.Email,
                EmployeeJob = userInfoDto.EmployeeJob,
                EmployeeManagerName = userInfoDto.EmployeeManagerName,
                IsPiloto = userInfoDto.IsPiloto,
                IsTCP = userInfoDto.IsTCP,
                Manager = userInfoDto.Manager,
                ManagerEmail = userInfoDto.ManagerEmail,
                NIF = userInfoDto.NIF,
                Nombre = userInfoDto.Nombre,
                NumeroEmpleado = userInfoDto.NumeroEmpleado,
                Perfil = userInfoDto.Perfil,
                UserId = userInfoDto.UserId,
                UserName = userInfoDto.UserName,

                CollectiveExpenses = this.GetCollectiveExpenses(userInfoDto, userInfoDto.CollectiveExpenses.ToList()),
                Personas = userInfoDto.Personas?.Select(p =>
                {
                    // Select is not followed by ToList, so this projection runs again each time
                    // Personas is enumerated and creates new OnBehalfModel instances on every
                    // pass.
                    return new OnBehalfModel
                    {
                        User = p.User,
                        UserToImpersonate = p.UserToImpersonate,
                    };
                }),

            };

            return result;
        }

        /// <summary>
        /// Produces one model per entry of filtered, in the same order. Subtype grouping always
        /// uses the user's full CollectiveExpenses rather than filtered. The only call passes the
        /// whole list as filtered, so both hold the same entries.
        /// </summary>
        private List<CollectiveExpenseTypeModel> GetCollectiveExpenses(UserInfoDto userInfoDto, List<CollectiveExpenseTypeDto> filtered)
        {
            var collectiveExpenses = userInfoDto.CollectiveExpenses;
            var result = new List<CollectiveExpenseTypeModel>();

            foreach (var et in filtered)
            {
                var collectiveExpenseType = new CollectiveExpenseTypeModel
                {
                    Id = et.Id,
                    AccountBook = this.GetAccountBook(et),
                    ApproverType = this.GetApproverType(et),
                    Collective = this.GetCollective(et),
                    ExpenseType = this.GetExpenseType(et, collectiveExpenses, userInfoDto),
                    ExpenseSubType = this.GetExpenseSubtype(et),
                };

                result.Add(collectiveExpenseType);
            }

            return result;
        }

        /// <summary>
        /// A null Collective yields null; otherwise Active, Id, Name and Code are copied.
        /// </summary>
        private CollectiveModel GetCollective(CollectiveExpenseTypeDto ce)
        {
            var collective = ce.Collective;
            if (collective is null)
            {
                return null;
            }

            return new CollectiveModel
            {
                Active = collective.Active,
                Id = collective.Id,
                Name = collective.Name,
                Code = collective.Code
            };
        }

        private ApproverTypeModel GetApproverType(CollectiveExpenseTypeDto ce)
        {
            var approverType = ce.ApproverType;
            if (approverType is null)
            {
                return null;
            }

            return new ApproverTypeModel
            {
                Active = approverType.Active,
                Id = approverType.Id,
                Code = approverType.Code,
                Name = approverType.Name
            };
        }

        /// <summary>
        /// Only Active, Id and Code are copied, and a null AccountBook yields null.
        /// </summary>
        private AccountBookModel GetAccountBook(CollectiveExpenseTypeDto ce)
        {
            var accountBook = ce.AccountBook;
            if (accountBook is null)
            {
                return null;
            }
            return new AccountBookModel
            {
                Active = accountBook.Active,
                Id = accountBook.Id,
                Code = accountBook.Code
            };
        }

        /// <summary>
        /// GetExpenseType also uses this to convert each subtype found for an expense type; a null
        /// ExpenseSubType yields null.
        /// </summary>
        private ExpenseSubTypeModel GetExpenseSubtype(CollectiveExpenseTypeDto ce)
        {
            var expenseSubType = ce.ExpenseSubType;
            if (expenseSubType is null)
            {
                return null;
            }

            return new ExpenseSubTypeModel
            {
                Active = expenseSubType.Active,
                Id = expenseSubType.Id,
                Name = expenseSubType.Name,
                Code = expenseSubType.Code
            };
        }

        /// <summary>
        /// Returns null for an entry without an expense type. Otherwise it regroups the whole list
        /// on every call, so converting n entries costs work on the order of n squared.
        /// </summary>
        private ExpenseTypeModel GetExpenseType(CollectiveExpenseTypeDto collectiveExpense, IEnumerable<CollectiveExpenseTypeDto> collectiveExpenses, UserInfoDto userInfoDto)
        {
            var et = collectiveExpense.ExpenseType;
            if (et is null)
            {
                return null;
            }

            // Collects the subtypes of every entry sharing this expense type's Id. For example,
            // entries (type 5, subtype A), (type 5, subtype B) and (type 5, no subtype) give [A,
            // B] for type 5. Entries with a null ExpenseType are skipped.
            var subTypes = collectiveExpenses.Where(ce => ce.ExpenseType != null).GroupBy(ce => ce.ExpenseType.Id).FirstOrDefault(et => et.Key == collectiveExpense.ExpenseType.Id).Where(et => et.ExpenseSubType != null).Select(ce => this.GetExpenseSubtype(ce)).ToList();

            // Identity and the NeedExpedient and NeedISONumber flags come from the expense type.
            // IsKm, the prices and NeedAttachment come from the collective entry, so two entries
            // with the same expense type can give models that differ in those values.
            ExpenseTypeModel result = new()
            {
                Active = et.Active,
                Id = et.Id,
                Name = et.Name,
                Code = et.Code,
                NeedExpedient = et.NeedExpedient,
                NeedISONumber = et.NeedISONumber,
                IsKm = collectiveExpense.IsKm,
                LimitPrice = collectiveExpense.LimitPrice,
                UnitPrice = collectiveExpense.UnitPrice,
                NeedAttachment = collectiveExpense.NeedAttachment,
                SubTypesAvailables = subTypes ?? new List<ExpenseSubTypeModel>(),
            };

            // Each model gets its own dictionary built from the same reasons and keyed by reason
            // Id. A duplicate Id makes ToDictionary throw ArgumentException, and a null
            // ExpenseReasons leaves Reasons null.
            result.Reasons = userInfoDto.ExpenseReasons?.ToDictionary(
                keySelector: r => r.Id,
                elementSelector: r => r.Reason);

            return result;
        }
    }
}
