/*
 * Declares asynchronous storage of shopping cart containers: fetch one by user id and id or by an
 * expression filter, insert or update it with its child records, and remove one or all.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;

namespace Gardaria.Employee.Staff.DL.IRepository
{
    public interface IUniformityRepository
    {
        Task<ShoppingCartContainer> Get(string userId, string id);
        Task<ShoppingCartContainer> Get(Expression<Func<ShoppingCartContainer, bool>> filter);
        Task InsertOrUpdateWithChildren(ShoppingCartContainer shoppingCartContainer);
        Task Remove(ShoppingCartContainer shoppingCartContainer);
        Task RemoveAll();
    }
}
