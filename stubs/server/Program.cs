// Stand-in for the insurer's back end: starts the server that ServerHost builds.
DorvoRix.Server.ServerHost.Build(args).Run();
