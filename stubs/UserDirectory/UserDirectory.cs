// Stand-in for the user directory that sign-in checks (an outside identity store that cannot be had
// here): the users listed in the "Users" section of appsettings.json.
using Microsoft.Extensions.Configuration;

namespace UserDirectory;

public record DirectoryUser(string UserName, string Password, int UserId, int EmployeeId, int ContactId);

public class UserDirectory(IConfiguration configuration)
{
    private List<DirectoryUser> Users => configuration.GetSection("Users").Get<List<DirectoryUser>>() ?? [];

    public DirectoryUser? Find(string userName, string password)
        => Users.FirstOrDefault(u => u.UserName == userName && u.Password == password);

    public DirectoryUser? Find(int userId) => Users.FirstOrDefault(u => u.UserId == userId);
}
