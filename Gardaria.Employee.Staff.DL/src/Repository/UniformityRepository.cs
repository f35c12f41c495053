/*
 * Stores shopping cart containers through the shared base repository, matching carts to a user
 * through their uniformity container. The id-based Get loads every cart with its children and
 * filters in memory. The expression-based Get passes its filter to the base loader and keeps the
 * first result. Insert, remove and remove-all hand off to the base repository.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Staff.DL.IRepository;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;

namespace Gardaria.Employee.Staff.DL.Repository
{
    public class UniformityRepository : BaseRepository<ShoppingCartContainer>, IUniformityRepository
    {
        public async Task<ShoppingCartContainer> Get(string userId, string id)
        {
            var carts = await GetAllWithChildrenAsync();

            // A cart without a uniformity container gives a null user id, so it matches only when
            // userId is null; with no id, the latest-updated match returns.
            if (String.IsNullOrEmpty(id))
                return carts.Where(x => x.UniformityContainer?.UserId == userId).OrderByDescending(y => y.LastUpdateUtc).FirstOrDefault();

            return carts.Where(x => x.UniformityContainer?.UserId == userId && x.Id == id).FirstOrDefault();
        }

        public async Task<ShoppingCartContainer> Get(Expression<Func<ShoppingCartContainer, bool>> filter)
        {
            // Returns null when the loader yields null or no cart matches the filter.
            return await Task.FromResult((await GetAllWithChildrenAsync(filter: filter))?.FirstOrDefault());
        }

        public async Task InsertOrUpdateWithChildren(ShoppingCartContainer shoppingCartContainer)
        {
            await InsertOrUpdateWithChildrenAsync(shoppingCartContainer);
        }

        public async Task Remove(ShoppingCartContainer shoppingCartContainer)
        {
            await DeleteAsync(shoppingCartContainer);
        }

        public async Task RemoveAll()
        {
            await DeleteAllAsync();
        }
    }
}
