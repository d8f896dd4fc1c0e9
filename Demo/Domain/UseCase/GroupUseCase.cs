/*
 * Maps group repository entities to new domain Group objects and offers creating, updating and
 * removing groups. It also lists groups with their users, joined in memory by group ID. Removing a
 * group and removing its users are separate calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Data.Repository;
using Demo.Domain.Models;

namespace Demo.Domain.UseCase;

public class GroupUseCase: IGroupUseCase
{
    private readonly IUserRepository _repositoryUserImpl;
    private readonly IGroupRepository _repositoryGroupImpl;


    public GroupUseCase(
        IGroupRepository repositoryGroupImpl,
        IUserRepository repositoryUserImpl
    )
    {
        _repositoryGroupImpl = repositoryGroupImpl;
        _repositoryUserImpl = repositoryUserImpl;
    }

    public List<Group> GetAllGroups() =>
        _repositoryGroupImpl.GetAllGroup().Select(it => new Group()
        {
            ID = it.ID,
            Name = it.Name,
        }).ToList();

    public Group GetGroupById(int groupID)
    {
        var result = _repositoryGroupImpl.GetGroupById(groupID);
        // A missing group raises a general Exception instead of returning null.
        if (result == null) throw new Exception("bello");
        return new Group()
        {
            ID = groupID,
            Name = result.Name,
        };
    }

    public List<GroupCon> GetAllGroupsWithUsers()
    {
        var dataGroup = _repositoryGroupImpl.GetAllGroup().Select(it => new GroupCon()
        {
            ID = it.ID,
            Name = it.Name
        }).ToList();
        // Each user's group name is fetched with GetGroupById. The ! operator only silences the
        // nullability warning, so a user whose GroupID has no group throws NullReferenceException.
        var dataUsers = _repositoryUserImpl.GetAllUser().Select(
            it => new User()
            {
                FIO = it.FIO,
                Guid = it.Guid,
                Group = new Group()
                {
                    ID = it.GroupID,
                    Name = _repositoryGroupImpl.GetGroupById(it.GroupID)!.Name
                }
            }).ToList();
        // Users are attached by comparing group IDs, checking every user against every group.
        foreach (var group in dataGroup)
        {
            foreach (var user in dataUsers)
            {
                if(user.Group.ID == group.ID) {group.Users.Add(user);} 
            }
        }
        return dataGroup;
    }

    public bool CreateGroup(string Name)
    {
        // The repository result is ignored, so this always returns true unless CreateGroup throws.
        _repositoryGroupImpl.CreateGroup(Name);
        return true;
    }
    
    public Group UpdateGroup(Group group)
    {
        var result = _repositoryGroupImpl.UpdateGroup(
            new GroupLocalEntity()
            {
                ID = group.ID,
                Name = group.Name,
            });

        // A null result from the repository is treated as "not found" and raised as an exception.
        if (result == null)
        {
            throw new Exception("Не удалось обновить пользователя: пользователь не найден.");
        }

        return new Group()
        {
            ID = result.ID,
            Name = result.Name,
        };
    }
    
    /// <summary>
    /// The students of the group are handled separately by RemoveUsersByGroup.
    /// </summary>
    public bool RemoveGroupByID(int groupID)
    {
        // Only the group itself is removed, and the repository's success flag is passed through
        // unchanged.
        return _repositoryGroupImpl.RemoveGroupByID(groupID);
    }

    public bool RemoveUsersByGroup(int groupID)
    {
        return _repositoryUserImpl.RemoveUsersByGroupID(groupID);
    }
}
