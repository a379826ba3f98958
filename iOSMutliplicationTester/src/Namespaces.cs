// Namespaces that the app's files import and that hold nothing of their own.
namespace iOSMutliplicationTester.Data { }
namespace iOSMutliplicationTester.Utilities { }
namespace iOSMutliplicationTester.Components { }
