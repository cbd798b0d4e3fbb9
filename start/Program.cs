// The start: `dotnet run --project start -- PACK CELL [back|next|pack]...`
using System;

if (args.Length < 2){
    Console.WriteLine("usage: start PACK CELL [back|next|pack]...");
    return 1;
}
Scene scene = new Scene();
scene.run(120);
scene.showMainScreen();
scene.open(int.Parse(args[0]), int.Parse(args[1]));
scene.show();
for (int i = 2; i < args.Length; i++){
    Console.WriteLine("> " + args[i]);
    scene.press(args[i]);
    scene.show();
}
scene.quit();
return 0;
