using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MideZa.Core.Creation;
using MideZa.Core.Storage;
using MideZa.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Repositories.Example
{
    public enum NoteSortKey
    {
        Title,
        Created
    }

    /// <summary>
    /// The stored row.
    /// </summary>
    public class Note
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public DateTime Created { get; set; }
    }

    /// <summary>
    /// What the repository hands out.
    /// </summary>
    public class NoteItem
    {
        public int Id { get; set; }
        public string Title { get; set; }

        public override string ToString() => $"#{Id} {Title}";
    }

    public class NotesDb : DbContext
    {
        public NotesDb(string name)
            : base(new DbContextOptionsBuilder<NotesDb>()
                   .UseInMemoryDatabase(name)
                   .ConfigureWarnings(w => w.Ignore(InMemoryEventId.TransactionIgnoredWarning))
                   .Options)
        {
        }

        public DbSet<Note> Notes { get; set; }
    }

    public class NoteMapper : IMapper<Note, NoteItem>
    {
        public NoteItem Map(Note item) => item == null ? null : new NoteItem { Id = item.Id, Title = item.Title };

        public NoteItem[] Map(Note[] items) => items.Select(Map).ToArray();
    }

    public class NotesRepository : OrderedRepositoryBase<int, NoteSortKey, NoteItem, Note, NotesDb>
    {
        public NotesRepository(NotesDb db) : base(db, new NoteMapper())
        {
        }

        protected override DbSet<Note> ItemSet => Db.Notes;

        protected override int GetPocoId(Note poco) => poco.Id;

        protected override Expression<Func<Note, bool>> GetIdPredicate(int id) => note => note.Id == id;

        protected override IQueryable<Note> IncludeDependencies(IQueryable<Note> query) => query;

        protected override IOrderedQueryable<Note> SortQuery(IQueryable<Note> query, NoteSortKey orderBy, SortOrder direction) =>
            orderBy == NoteSortKey.Title
                ? GetOrderedQuery(query, note => note.Title, direction)
                : GetOrderedQuery(query, note => note.Created, direction);
    }

    public static class Program
    {
        public static async Task Main()
        {
            using (var db = new NotesDb("notes"))
            {
                var repository = new NotesRepository(db);
                foreach (var title in new[] { "delta", "alpha", "echo", "charlie", "bravo" })
                {
                    var id = await repository.Create(new Note { Title = title, Created = DateTime.UtcNow });
                    Console.WriteLine($"created #{id} {title}");
                }

                for (var offset = 0; ; offset += 2)
                {
                    var page = await repository.GetAll(NoteSortKey.Title, SortOrder.Descending, 2, offset, true, false);
                    if (page.Items.Length == 0)
                        break;
                    Console.WriteLine($"page at {page.Offset} of {page.TotalCount}: {string.Join(", ", page.Items.Select(i => i.ToString()))}");
                }

                await repository.Update(2, note => note.Title = "alpha (edited)");
                Console.WriteLine($"updated: {await repository.GetById(2)}");

                await repository.Delete(1);
                Console.WriteLine($"deleted #1; exists: {await repository.Exists(1)}; left: {(await repository.GetAll()).Length}");
            }
        }
    }
}
