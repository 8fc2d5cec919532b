// The namespace Create.cs uses: empty.
namespace Assets.Scripts.Utilites { }
