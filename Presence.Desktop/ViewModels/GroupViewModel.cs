/*
 * Backs the group page. It loads the group list at construction and loads the picked group's
 * students on every pick. Both reads run off the UI thread, and their results reach the bound
 * collections through the main-thread scheduler. The grid's selection is copied into
 * SelectedUsers, which drives IsMultipleUsersSelected and the selected-row delete. Clearing the
 * group, renaming a student and importing a file go through the user use case and then change
 * Users to match. GoBack pops the host screen's router.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Demo.Domain.UseCase;
using ReactiveUI;
using System.Threading.Tasks;
using Presence.Desktop.Models;
using DynamicData.Alias;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using Microsoft.Extensions.DependencyInjection;


namespace Presence.Desktop.ViewModels;

public class GroupViewModel : ViewModelBase, IRoutableViewModel
{
    /// <summary>
    /// Kept for LoadUsers, which runs after construction; the commands capture the constructor
    /// parameter instead.
    /// </summary>
    private readonly IUserUseCase _userUseCase;

    /// <summary>
    /// Filled by LoadGroups. Users holds the picked group's students and is rebuilt on each pick or
    /// import.
    /// </summary>
    public ObservableCollection<GroupPresenter> Groups { get; } = new();
    public ObservableCollection<UserPresenter> Users { get; } = new();
    private GroupPresenter _selectedGroupItem;

    public GroupPresenter SelectedGroupItem
    {
        get => _selectedGroupItem;
        set
        {
            this.RaiseAndSetIfChanged(ref _selectedGroupItem, value);
            // Each non-null pick starts its own background load, so quick picks can overlap;
            // LoadUsers drops results for a group that is no longer picked.
            if (value != null)
                Task.Run(() => LoadUsers(SelectedGroupItem.Id));
        }
    }


    public ObservableCollection<string> SecondComboBoxItems { get; } = ["Наименование предмета"];

    private string? _selectedSecondItem;

    public string? SelectedSecondItem
    {
        get => _selectedSecondItem;
        set => this.RaiseAndSetIfChanged(ref _selectedSecondItem, value);
    }

    private UserPresenter _selectedUser;

    public UserPresenter? SelectedUser
    {
        get => _selectedUser;
        set => this.RaiseAndSetIfChanged(ref _selectedUser, value);
    }

    /// <summary>
    /// Replacing this collection through the setter would leave the CollectionChanged handler
    /// attached in the constructor on the old instance.
    /// </summary>
    private ObservableCollection<UserPresenter> _selectedUsers = new();

    public ObservableCollection<UserPresenter> SelectedUsers
    {
        get => _selectedUsers;
        set => this.RaiseAndSetIfChanged(ref _selectedUsers, value);
    }

    private bool _isMultipleUsersSelected;

    public bool IsMultipleUsersSelected
    {
        get => _isMultipleUsersSelected;
        set => this.RaiseAndSetIfChanged(ref _isMultipleUsersSelected, value);
    }

    private string? _newFIO;

    public string? NewFIO
    {
        get => _newFIO;
        set => this.RaiseAndSetIfChanged(ref _newFIO, value);
    }

    private UserPresenter? _selectedUserForUpdate;

    public UserPresenter? SelectedUserForUpdate
    {
        get => _selectedUserForUpdate;
        set => this.RaiseAndSetIfChanged(ref _selectedUserForUpdate, value);
    }

    public ReactiveCommand<Unit, Unit> ButtonRemoveUsersByGroup { get; }
    public ReactiveCommand<Unit, Unit> ImportStudentsCommand { get; }
    public ReactiveCommand<IEnumerable<UserPresenter>, Unit> RemoveSelectedUsersCommand { get; }
    public ReactiveCommand<UserPresenter, Unit> UpdateUserFIOCommand { get; }
    public ReactiveCommand<Unit, IRoutableViewModel> GoBackCommand { get; }

    public GroupViewModel(IGroupUseCase groupUseCase, IUserUseCase userUseCase, IScreen hostScreen)
    {
        HostScreen = hostScreen;
        _userUseCase = userUseCase;
        // OnlyOnFaulted runs the continuation only when the load threw, so t.Exception is set
        // there and its message is printed.
        Task.Run(() => LoadGroups(groupUseCase))
            .ContinueWith(t => Console.WriteLine(t.Exception!.InnerException!.Message), TaskContinuationOptions.OnlyOnFaulted);
        SelectedUsers.CollectionChanged += (_, _) =>
        {
            // True from two selected rows up; one selected row gives Count 1 and false.
            IsMultipleUsersSelected = SelectedUsers.Count > 1;
        };

        ButtonRemoveUsersByGroup = ReactiveCommand.CreateFromTask(async () =>
        {
            // Deletes every listed student with one call per user, then empties the list; an empty
            // list does nothing.
            if (Users == null || !Users.Any()) return;
            foreach (var user in Users.ToList())
            {
                userUseCase.RemoveUserByGuid(user.Guid);
            }

            Users.Clear();
        });
        if (HostScreen == null) throw new ArgumentNullException(nameof(HostScreen));
        // The command argument is ignored; the rows deleted are whatever SelectedUsers holds when
        // the body runs on the main-thread scheduler.
        RemoveSelectedUsersCommand = ReactiveCommand.CreateFromObservable((IEnumerable<UserPresenter> selectedUsers) => Observable.Start(() =>
        {
            // With no selection nothing is deleted.
            if (SelectedUsers.Count == 0) return;
            // A failed delete is written to the console; it does not put the rows back.
            Observable.StartAsync(async () =>
            {
                foreach (var user in SelectedUsers.ToList())
                {
                    userUseCase.RemoveUserByGuid(user.Guid);
                }
            }).Subscribe(_ => { }, e => Console.WriteLine(e.Message));
            // The copy keeps the loop independent of SelectedUsers, which the view updates as the
            // grid's selection changes.
            foreach (var user in SelectedUsers.ToList())
            {
                Users.Remove(user);
            }
        }, RxApp.MainThreadScheduler));
        // The stored record is found by the argument's Guid, while the guard and the grid rename
        // use SelectedUserForUpdate.
        UpdateUserFIOCommand = ReactiveCommand.CreateFromObservable((UserPresenter selectedUserForUpdate) =>
            Observable.Start(() =>
            {
                // Nothing happens when no row is chosen or the new name is empty or whitespace.
                if (SelectedUserForUpdate == null || string.IsNullOrWhiteSpace(NewFIO)) return;
                // The stored user is updated first, then the row is renamed; a failed lookup or save
                // is written to the console and leaves the row as it was.
                Observable.StartAsync(async () =>
                {
                    var user = userUseCase.GetUserByGuid(selectedUserForUpdate.Guid);
                    user.FIO = NewFIO;
                    userUseCase.UpdateUser(user);
                }).Subscribe(
                    // UserPresenter.Name raises a change notification, so the grid shows the new name.
                    _ => SelectedUserForUpdate.Name = NewFIO,
                    e => Console.WriteLine(e.Message));
            }, RxApp.MainThreadScheduler));

        // A picked group is required because the list is reloaded for that group after the import;
        // cancelling the picker ends the command with no change.
        ImportStudentsCommand = ReactiveCommand.CreateFromTask(async () =>
        {
            try
            {
                if (SelectedGroupItem == null) return;
                var uri = await LoadFile();
                if (string.IsNullOrEmpty(uri)) return;
                // The use case reads the chosen local path. The group's students are then fetched
                // again, Users is rebuilt and NewFIO is cleared.
                userUseCase.ImportStudents(uri);

                var users = userUseCase.GetUsersByGroupID(SelectedGroupItem.Id);
                Users.Clear();
                NewFIO = null;
                foreach (var user in users)
                {
                    Users.Add(new UserPresenter()
                    {
                        Guid = user.Guid,
                        Name = user.FIO,
                        Group = new GroupPresenter()
                        {
                            Id = SelectedGroupItem.Id,
                            Name = user.Group.Name
                        }
                    });
                }
            }
            catch (Exception e)
            {
                // Any failure from the picker, the import or the reload is printed, and the
                // command still completes normally.
                Console.WriteLine(e.Message);
            }
        });

        // Pops the router stack back to the page that opened this one.
        GoBackCommand = ReactiveCommand.CreateFromObservable(() => HostScreen.Router.NavigateBack.Execute());
    }

    /// <summary>
    /// Opens the system file picker on the main window; returns the chosen file's local path, or
    /// null when nothing is chosen.
    /// </summary>
    private async Task<string?> LoadFile()
    {
        // The static container supplies the lifetime because the picker needs the window's
        // StorageProvider; MainWindow is set by App at startup.
        var mainWindow = App.ServiceProvider.GetRequiredService<IClassicDesktopStyleApplicationLifetime>().MainWindow!;
        var files = await mainWindow.StorageProvider.OpenFilePickerAsync(new FilePickerOpenOptions { AllowMultiple = false });
        // TryGetLocalPath yields null for a file with no local path, and the import treats that
        // the same as a cancelled pick.
        return files.FirstOrDefault()?.TryGetLocalPath();
    }

    /// <summary>
    /// Route segment that identifies this page in the router.
    /// </summary>
    public string UrlPathSegment { get; } = "group";
    public IScreen HostScreen { get; }

    private async Task LoadGroups(IGroupUseCase groupUseCase)
    {
        // Runs on a pool thread, and each group is scheduled onto the UI thread because the bound
        // collection is changed there; an empty result adds nothing.
        var groupEntries = groupUseCase.GetAllGroups();
        if (!groupEntries.Any()) return;

        foreach (var groupEntry in groupEntries)
        {
            RxApp.MainThreadScheduler.Schedule(() =>
                Groups.Add(new GroupPresenter()
                {
                    Id = groupEntry.ID,
                    Name = groupEntry.Name,
                }));
        }
    }

    /// <summary>
    /// Clear and the adds run as one step on the UI thread, and only while this group is still the
    /// picked one, so a load for an earlier pick never mixes its students into the list.
    /// </summary>
    private async Task LoadUsers(int groupId)
    {
        // Read on the pool thread started by the SelectedGroupItem setter; only the list update
        // goes to the UI thread.
        var userEntries = _userUseCase.GetUsersByGroupID(groupId);
        RxApp.MainThreadScheduler.Schedule(() =>
        {
            // Example: pick group 1, then group 2. If group 1's load finishes last, its action
            // sees Id 2 and returns without touching Users.
            if (SelectedGroupItem?.Id != groupId) return;
            Users.Clear();

            // A null or empty result leaves the list cleared.
            if (userEntries == null || !userEntries.Any()) return;

            foreach (var userEntry in userEntries)
            {
                Users.Add(new UserPresenter
                {
                    Guid = userEntry.Guid,
                    Name = userEntry.FIO,
                    Group = new GroupPresenter
                    {
                        Id = groupId,
                        Name = userEntry.Group.Name,
                    }
                });
            }
        });
    }
}
