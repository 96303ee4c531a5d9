// Stand-in for the Facebook SDK's MiniJSON namespace: the game imports it but uses nothing from it.
namespace Facebook.MiniJSON {
}
