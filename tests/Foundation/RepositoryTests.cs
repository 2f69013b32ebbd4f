using System;
using System.Linq;
using System.Threading.Tasks;
using MideZa.Core.Exceptions;
using MideZa.Core.Storage;
using Repositories.Example;
using Xunit;

namespace Tests.Foundation
{
    public class RepositoryTests
    {
        private static async Task<NotesRepository> Seed(params string[] titles)
        {
            var repository = new NotesRepository(new NotesDb(Guid.NewGuid().ToString()));
            var created = DateTime.UtcNow;
            foreach (var title in titles)
                await repository.Create(new Note { Title = title, Created = created = created.AddMinutes(1) });
            return repository;
        }

        [Theory]
        [InlineData(NoteSortKey.Title, SortOrder.Ascending, 1, "b,c")]
        [InlineData(NoteSortKey.Created, SortOrder.Descending, 0, "a,d")]
        [InlineData(NoteSortKey.Title, SortOrder.Descending, 3, "a")]
        public async Task PagesASortedCollectionWithItsTotal(NoteSortKey key, SortOrder order, int offset, string expected)
        {
            var repository = await Seed("c", "b", "d", "a");

            var page = await repository.GetAll(key, order, 2, offset, true, false);

            Assert.Equal(expected, string.Join(",", page.Items.Select(i => i.Title)));
            Assert.Equal(offset, page.Offset);
            Assert.Equal(4, page.TotalCount);
        }

        [Fact]
        public async Task RefusesAPageWithoutItems_AndAnUpdateOfAMissingItem()
        {
            var repository = await Seed("a");

            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => repository.GetAll(NoteSortKey.Title, SortOrder.Ascending, 0, 0, false, false));
            await Assert.ThrowsAsync<NotFoundException>(() => repository.Update(99, note => note.Title = "x"));
            Assert.False(await repository.Delete(99));
        }
    }
}
