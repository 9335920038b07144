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
            User user = new User { Name = "Ann", Email = Guid.NewGuid().ToString("N") + "@example.com", Password = "secret" };
            new UserBusiness().Insert(user);
            return user;
        }

        [Fact]
        public void UserInsertIsFoundByGetAllAndGet()
        {
            User user = NewUser();
            UserBusiness business = new UserBusiness();
            User listed = business.GetAll().Single(u => u.Email == user.Email);
            User found = business.Get(new User { Id = listed.Id });
            Assert.Equal("Ann", found.Name);
            Assert.Equal("secret", found.Password);
        }
    }
}
