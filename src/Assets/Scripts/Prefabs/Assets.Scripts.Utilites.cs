// Create.cs has `using Assets.Scripts.Utilites;` but uses nothing from it: the namespace is empty.
namespace Assets.Scripts.Utilites { }
