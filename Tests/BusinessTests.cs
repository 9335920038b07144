/*
 * Exercises the business classes straight against the database. Each test makes its own rows
 * through the helpers, which insert a row and then read it back to learn the Id that later calls
 * need. GUID-based emails keep one test's users apart from another's and from rows left by earlier
 * runs. Ids of int.MaxValue are taken to be unused, and they fix what each class gives for a
 * missing row: null, an exception or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Concrete;
using Model.Models;
using Xunit;

namespace TimeManager.Tests
{
    public class BusinessTests
    {
        private static User NewUser()
        {
            // A GUID in "N" form is 32 hex digits with no dashes, so the email is unique and
            // Single finds exactly this user even in a database that already holds other rows.
            string email = Guid.NewGuid().ToString("N") + "@example.com";
            UserBusiness business = new UserBusiness();
            business.Insert(new User { Name = "Ann", Email = email, Password = "secret" });
            // Insert's result is not used; the stored row, with the Id it was given, is found
            // again by its unique email.
            return business.GetAll().Single(u => u.Email == email);
        }

        private static TaskDate NewTaskDate(User user, DateTime date)
        {
            TaskDateBusiness business = new TaskDateBusiness();
            business.Insert(new TaskDate { UserId = user.Id, Date = date });
            // The lookup is limited to this user's days, so another user's day on the same date
            // cannot make Single fail. It still needs this user to have only one day for that
            // date.
            return business.GetByUser(user).Single(td => td.Date == date);
        }

        private static IList<Task> NewTasks(TaskDate taskDate, params string[] descriptions)
        {
            TaskBusiness business = new TaskBusiness();
            foreach (string description in descriptions)
            {
                business.Insert(new Task { TaskDateId = taskDate.Id, Description = description });
            }
            // Returns every task stored for the day, so on a day that already had tasks the list
            // holds those as well as the new ones.
            return business.GetByTaskDate(taskDate);
        }

        [Fact]
        public void UserInsertIsFoundByGetAllAndGet()
        {
            User user = NewUser();
            // Get receives a User that carries only the Id, so the lookup can go by key alone.
            User found = new UserBusiness().Get(new User { Id = user.Id });
            Assert.Equal("Ann", found.Name);
            Assert.Equal(user.Email, found.Email);
            Assert.Equal("secret", found.Password);
        }

        [Fact]
        public void UserUpdateWritesEveryField()
        {
            User user = NewUser();
            UserBusiness business = new UserBusiness();
            // Every field is passed because the test checks that Update writes all columns; the
            // email is kept so the user can still be found by it.
            business.Update(new User { Id = user.Id, Name = "Bob", Email = user.Email, Password = "changed" });
            User found = business.Get(new User { Id = user.Id });
            Assert.Equal("Bob", found.Name);
            Assert.Equal("changed", found.Password);
        }

        [Fact]
        public void UserGetOfUnknownIdGivesNull()
        {
            // An unknown id gives null from UserBusiness.Get, whereas TaskBusiness.Get throws for
            // one.
            Assert.Null(new UserBusiness().Get(new User { Id = int.MaxValue }));
        }

        [Fact]
        public void TaskDateInsertIsFoundByGetByUserAndGet()
        {
            User user = NewUser();
            User other = NewUser();
            TaskDate taskDate = NewTaskDate(user, new DateTime(2026, 3, 4));
            // A second user's day on the very same date must not appear in the first user's list,
            // which Assert.Single checks.
            NewTaskDate(other, new DateTime(2026, 3, 4));

            Assert.Single(new TaskDateBusiness().GetByUser(user));
            TaskDate found = new TaskDateBusiness().Get(new TaskDate { Id = taskDate.Id });
            Assert.Equal(user.Id, found.UserId);
            Assert.Equal(new DateTime(2026, 3, 4), found.Date);
        }

        [Fact]
        public void TasksOfADateComeInIdOrderAfterAnUpdate()
        {
            TaskDate taskDate = NewTaskDate(NewUser(), DateTime.Today);
            IList<Task> tasks = NewTasks(taskDate, "first", "second");
            TaskBusiness business = new TaskBusiness();
            // Only the first task gets a time. GetByTaskDate must still return both tasks in id
            // order, and the untouched task must keep a null TotalTime.
            business.Update(new Task { Id = tasks[0].Id, TaskDateId = taskDate.Id, Description = "first", TotalTime = 1.3f });

            IList<Task> after = business.GetByTaskDate(taskDate);
            Assert.Equal(new[] { "first", "second" }, after.Select(t => t.Description));
            Assert.Equal(1.3f, after[0].TotalTime);
            Assert.Null(after[1].TotalTime);
            Assert.Equal("second", business.Get(new Task { Id = tasks[1].Id }).Description);
        }

        [Fact]
        public void TaskDeleteRemovesOnlyThatTask()
        {
            TaskDate taskDate = NewTaskDate(NewUser(), DateTime.Today);
            IList<Task> tasks = NewTasks(taskDate, "keep", "drop");
            TaskBusiness business = new TaskBusiness();
            business.Delete(new Task { Id = tasks[1].Id });
            Assert.Equal(new[] { "keep" }, business.GetByTaskDate(taskDate).Select(t => t.Description));
        }

        [Fact]
        public void TaskGetOfUnknownIdFails()
        {
            Assert.Throws<InvalidOperationException>(() => new TaskBusiness().Get(new Task { Id = int.MaxValue }));
        }

        [Fact]
        public void TaskInsertOnAnUnknownDayFails()
        {
            // Any exception type is accepted: the test only requires that a task pointing at a day
            // that does not exist is refused.
            Assert.ThrowsAny<Exception>(() => new TaskBusiness().Insert(new Task { TaskDateId = int.MaxValue, Description = "lost" }));
        }

        [Fact]
        public void TasksOfAnUnknownDayAreAnEmptyList()
        {
            // A day with no rows gives an empty list, not null.
            Assert.Empty(new TaskBusiness().GetByTaskDate(new TaskDate { Id = int.MaxValue }));
        }
    }
}
